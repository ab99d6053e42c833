/*
 * Passes the current game score to a ScoreView every frame while a game is playing. The view comes
 * from the children if it is not assigned.
 */
using UnityEngine;
using Project.Views;

namespace Project.HUD
{
    public class GameScoreHUD : HUDBehaviour
    {
        [SerializeField]
        private ScoreView view;

        private void Start()
        {
            if (view == null)
            {
                view = GetComponentInChildren<ScoreView>();
            }

            // On a fresh view this does nothing, since SetScore ignores a value equal to its
            // current target of 0.
            UpdateLabel(0);
        }

        private void UpdateLabel(int score)
        {
            if (view != null)
            {
                view.SetScore(score);
            }
        }

        private void Update()
        {
            if (!Gameplay.IsPlaying)
            {
                return;
            }

            // SetScore restarts the count-up only when the score has changed.
            UpdateLabel(Gameplay.Context.Score);
        }
    }
}
