/*
 * Fills the results screen from the current gameplay context: the final score with its count-up,
 * the new-record label, the star thresholds and reached stars, the player's leaderboard medal, and
 * an avatar animation. Each part is skipped when its reference is not assigned.
 */
using UnityEngine;
using Project.Avatars;

namespace Project.Views
{
    public class GameResultsView : MonoBehaviour
    {
        [SerializeField] private ScoreView scoreView;
        [SerializeField] private GameObject newRecordLabel;
        [SerializeField] private StarsView starsView;
        [SerializeField] private MedalView medalView;
        [SerializeField] private AvatarControllerBase avatarController;

        private void Start()
        {
            UpdateView();
        }

        public void UpdateView()
        {
            var ctx = Gameplay.Context;

            if (scoreView != null)
            {
                scoreView.SetScore(ctx.Score);
            }

            // Shown only when the score beats the result saved before this game's context was
            // created.
            UIHelper.Activate(newRecordLabel, ctx.NewRecordReached());

            if (starsView != null && ctx.Game != null)
            {
                // Thresholds for stars one to five, taken from the difficulty chosen for this
                // play.
                starsView.SetScores(new int[]
                    {
                        ctx.GetStarScore(1),
                        ctx.GetStarScore(2),
                        ctx.GetStarScore(3),
                        ctx.GetStarScore(4),
                        ctx.GetStarScore(5)
                    });

                starsView.SetStars(ctx.GetReachedStars());
            }

            if (medalView != null && Leaderboard.Current != null)
            {
                // GetUserRank returns 0 for a player not in the table, which shows no medal.
                medalView.SetRank(Leaderboard.Current.GetUserRank(App.Player.ProfileId));
            }

            updateAvatar();
        }

        private void updateAvatar()
        {
            if (avatarController == null)
            {
                return;
            }

            avatarController.AnimateAvatar("funny");
        }
    }
}
