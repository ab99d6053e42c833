/*
 * Every frame, chooses which of the pause, game-end and in-game panels is visible from the
 * gameplay state.
 */
using UnityEngine;
namespace Games.ZenvotoHockey
{
    public class CanvasInterface : MonoBehaviour
    {
        [SerializeField]
        private GameObject pausePanel;
        [SerializeField]
        private GameObject gameEndPanel;
        [SerializeField]
        private GameObject uiPanel;

        // Update is called once per frame
        void Update()
        {
            // Не отображать экран паузы когда проходим обучение
			if (!ObjectRiferences.gamaeManager.GetStateGame().Equals(StateGame.TUTORIAL) && Project.Gameplay.Paused)
			{
				pausePanel.SetActive(true);
				gameEndPanel.SetActive(false);
				uiPanel.SetActive(false);
			}
            // Отображать пустоту когда проходим обучение
			if (ObjectRiferences.gamaeManager.GetStateGame().Equals(StateGame.TUTORIAL) && Project.Gameplay.Paused)
			{ 
				pausePanel.SetActive(false);
				gameEndPanel.SetActive(false);
				uiPanel.SetActive(false);
			}
			// The checks are independent and run in order, so when several states hold in one
			// frame, the later one wins.
			if (Project.Gameplay.IsPlaying){
				pausePanel.SetActive(false);
				gameEndPanel.SetActive(false);
				uiPanel.SetActive(true);
			}
			// Checked last, so a finished game shows only the game-end panel, even while paused.
			if (Project.Gameplay.Finished){
				pausePanel.SetActive(false);
				gameEndPanel.SetActive(true);
				uiPanel.SetActive(false);
			}
        }
    }
}
