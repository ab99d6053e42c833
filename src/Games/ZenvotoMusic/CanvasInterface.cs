/*
 * Each frame mirrors the gameplay state onto three UI panels: the pause panel shows while paused,
 * and the button and text panels show while playing.
 */
using UnityEngine;
using Project;

namespace Games.ZenvotoMusic
{
    public class CanvasInterface : MonoBehaviour
    {
        [SerializeField]
        private GameObject pausePanel;
        [SerializeField]
        private GameObject uiBtnsPanel;
        [SerializeField]
        private GameObject uiTextPanel;

        private void Update()
        {
            // If neither flag is set, the panels stay as they were; if both are set, the playing
            // layout wins because it is applied last.
            if( Gameplay.Paused )
            {
                pausePanel.SetActive(true);
                uiBtnsPanel.SetActive(false);
                uiTextPanel.SetActive(false);
            }
            if( Gameplay.IsPlaying )
            {
                pausePanel.SetActive(false);
                uiBtnsPanel.SetActive(true);
                uiTextPanel.SetActive(true);
            }
        }
    }
}
