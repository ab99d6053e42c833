/*
 * Drives one game tile. UpdateView reads the player's saved result and the game settings to set
 * the title, star thresholds, earned stars, open or closed state, required stars and picture.
 * While enabled, the tile listens for events about its own game. It redraws fully when the result
 * changes, and only swaps to the opened look when the game becomes available. A click on a child
 * collider raises the static OnClick with this tile.
 */
using UnityEngine;
using System;
using Project.Events;

namespace Project.Views
{
    /// <summary>
    /// Представление отдельной игры.
    /// Отображает состояние игры (открыта или нет), количество набранных звезд, изображение.
    /// </summary>
    public class GameView : MonoBehaviour, IEventListener<GameEvent>
    {
        [SerializeField]
        private Game game;

        [SerializeField]
        private GameObject titleHolder;

        [SerializeField]
        private StarsView starsHolder;

        [SerializeField]
        private GameObject requiredStarsHolder;

        [SerializeField]
        private GameObject closedView;

        [SerializeField]
        private GameObject openedView;

        /// <summary>
        /// Static, so one subscriber hears clicks from every tile; the sender is passed to tell
        /// them apart.
        /// </summary>
        public static event Action<GameView> OnClick;

        void IEventListener<GameEvent>.HandleEvent(GameEvent e)
        {
            // Events are matched by object reference to this tile's game.
            if (e.Game != game)
            {
                return;
            }

            if (e.Special == GameEvent.RESULT_CHANGED)
            {
                UpdateView();
            }

            if (e.Special == GameEvent.BECAME_AVAILABLE)
            {
                // Only the two state views change here; stars and counts wait for a
                // RESULT_CHANGED.
                UIHelper.Activate(closedView, false);
                UIHelper.Activate(openedView, true);
            }
        }

        private void Start()
        {
            var collider = GetComponentInChildren<Collider>();

            if (collider != null)
            {
                // The click is attached once, at Start, to the first collider found under the
                // tile.
                UIHelper.AttachOnClick(collider.gameObject, HandleOnClick);
            }

            UpdateView();
        }

        private void HandleOnClick(GameObject obj)
        {
            if (OnClick != null)
            {
                OnClick(this);
            }
        }

        public Game Game
        {
            get { return game; }
            // Setting the game does not redraw the tile; call UpdateView or let Start do it.
            set { game = value; }
        }

        private void OnEnable()
        {
            Notification<GameEvent>.AddListener(this);
        }

        private void OnDisable()
        {
            Notification<GameEvent>.RemoveListener(this);
        }

        public void UpdateView()
        {
            if (game == null)
            {
                UIHelper.SetText(titleHolder, "?");

                if (starsHolder != null)
                {
                    // An empty tile gets five zero thresholds and no stars.
                    starsHolder.SetScores(new int[5]);
                    starsHolder.SetStars(0);
                }

                UIHelper.Activate(closedView, true);
                UIHelper.Activate(openedView, false);
                UIHelper.Activate(requiredStarsHolder, false);

                return;
            }

            var result = App.Player.Progress.GetGameResult(game.id);
            UIHelper.SetText(titleHolder, Controllers.LocalizationController.GetText(game.title));

            if (starsHolder != null)
            {
                // Thresholds follow App.CurrentDifficulty, not the difficulty of any running game.
                var diffPars = game.difficulty.GetParameters(App.CurrentDifficulty);

                starsHolder.SetScores(new int[]
                    {
                        diffPars.GetStarScore(1),
                        diffPars.GetStarScore(2),
                        diffPars.GetStarScore(3),
                        diffPars.GetStarScore(4),
                        diffPars.GetStarScore(5)
                    });
                
                starsHolder.SetStars(result.stars);
            }

            var opened = result.opened;

            UIHelper.Activate(closedView, !opened);
            UIHelper.Activate(openedView, opened);

            var stars = App.GameManager.GetRequiredStars(game);
            // The count text is written even when the holder is hidden for zero.
            UIHelper.Activate(requiredStarsHolder, stars > 0);
            UIHelper.SetText(requiredStarsHolder, stars.ToString());

            UIHelper.SetTexture(openedView, game.GetPicture());
        }

        public static GameView GetView(GameObject target)
        {
            if (target == null)
            {
                return null;
            }

            // Searches the target itself and its children; a null target gives null.
            return target.GetComponentInChildren<GameView>();
        }
    }
}
