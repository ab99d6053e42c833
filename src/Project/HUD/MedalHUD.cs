/*
 * Shows the local player's leaderboard rank through a MedalView. It refreshes at Start and on
 * every Leaderboard.OnUpdated while enabled.
 */
using UnityEngine;
using Project.Views;

namespace Project.HUD
{
    public class MedalHUD : HUDBehaviour
    {
        [SerializeField]
        private MedalView view;

        private void Awake()
        {
            if (view == null)
            {
                view = GetComponentInChildren<MedalView>();
            }
        }

        private void Start()
        {
            HandleLeaderboardUpdated();
        }

        private void OnEnable()
        {
            // OnUpdated is static, so the handler is removed on disable; otherwise the leaderboard
            // would keep calling this component.
            Leaderboard.OnUpdated += HandleLeaderboardUpdated;
        }

        private void OnDisable()
        {
            Leaderboard.OnUpdated -= HandleLeaderboardUpdated;
        }

        private void HandleLeaderboardUpdated()
        {
            if (view == null)
            {
                return;
            }

            var player = Social.SocialData.IsAvailable() ? 
                Leaderboard.Current.FindScore(Social.SocialData.Current.Profile.ProfileId) : null;
            
            // Rank -1 stands for no social profile, or no entry for it in the table.
            var rank = -1;

            if (player != null)
            {
                rank = player.rank;
            }

            view.SetRank(rank);
        }
    }
}
