/*
 * Builds a row of GameView tiles from an array of games and can center the row on one game.
 * ShowItems clears the container, creates one prefab per game, gives each tile its game and lays
 * the tiles out with the grid. FocusGame finds a tile by its game and asks the centering component
 * to move to it.
 */
using UnityEngine;

namespace Project.Views
{
    public class GameListView : MonoBehaviour
    {
        [SerializeField] private GameObject viewPrefab;
        [SerializeField] private GameObject container;

        private UICenterOnChild _centerOnChild;

        private void Awake()
        {
            _centerOnChild = GetComponentInChildren<UICenterOnChild>();
        }

        public void ShowItems(Game[] items)
        {
            // Old tiles are removed first, so a null or missing setup leaves the container empty
            // rather than stale.
            DestroyViews();

            if (items == null)
            {
                return;
            }

            if (container == null)
            {
                return;
            }

            if (viewPrefab == null)
            {
                return;
            }

            foreach (var item in items)
            {
                var view = NGUITools.AddChild(container, viewPrefab);
                var gameView = view.GetComponent<GameView>();

                if (gameView != null)
                {
                    // The new tile's Start has not run yet, so its first UpdateView sees this
                    // game.
                    gameView.Game = item;
                }
            }

            var grid = container.GetComponent<UIGrid>();

            if (grid != null)
            {
                grid.Reposition();
            }
        }

        public void FocusGame(Game game)
        {
            if (container == null)
            {
                return;
            }

            if (_centerOnChild == null)
            {
                return;
            }

            Transform target = null;

            foreach (Transform t in container.transform)
            {
                var view = t.gameObject.GetComponent<GameView>();

                // With no break, the last matching tile wins if a game appears twice.
                if (view != null && view.Game == game)
                {
                    target = t;
                }
            }

            if (target != null)
            {
                _centerOnChild.CenterOn(target);
            }
        }

        public bool IsFocused(GameView view)
        {
            if (view == null)
            {
                return false;
            }

            var x = view.transform.position.x;

            // A tile counts as focused when its world x lies strictly within 0.1 of zero.
            return x > -0.1f && x < 0.1f;
        }

        private void DestroyViews()
        {
            if (container == null)
            {
                return;
            }

            // Children are copied to a list first because destroying them while iterating the
            // transform would change the set being enumerated.
            var list = new System.Collections.Generic.List<GameObject>();

            foreach (Transform t in container.transform)
            {
                list.Add(t.gameObject);
            }

            foreach (GameObject obj in list)
            {
                DestroyImmediate(obj);
            }
        }
    }
}
