/*
 * A PlayerPrefs flag decides whether the tutorial panel shows. While the flag is unset, the panel
 * is shown and its button is hooked up. The first tap saves the flag, hides the panel and resumes
 * the game through GameManager. IfActivate tells other code whether the tutorial is still up.
 */
using Games.ZenvotoDumplings.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Games.ZenvotoDumplings.GameEngine.Managers.TutorialManager
{
    /// <summary>
    /// Shows the tutorial panel until the player's first round has it tapped away; the game stays
    /// paused meanwhile and resumes then.
    /// </summary>
    public class TutorialManager : ManagerBase
    {
        private const string TutorialShownKey = "dumplings.tutorialShown";

        private PanelTutorial panelTutorial;
        private bool isActivated;

        override protected void InitializeInherit(GameEngineToken token)
        {
            panelTutorial = GameEngine.GetInstance().GetPanel<PanelTutorial>();
            // Without the panel, isActivated stays false, so the tutorial counts as already seen.
            if (panelTutorial == null)
            {
                return;
            }

            // A missing key reads as 0, so the panel shows; it is set to 1 only by a tap, so a
            // round that ends without the tap shows it again next time.
            isActivated = PlayerPrefs.GetInt(TutorialShownKey, 0) == 0;
            if (isActivated)
            {
                panelTutorial.Activate();
                panelTutorial.GetComponent<Button>().onClick.AddListener(ListenerClickEvent);
            }
            else
            {
                panelTutorial.Deactivate();
            }
        }

        override protected void StartInherit(GameEngineToken token)
        {

        }

        override protected void UpdateInherit(GameEngineToken token)
        {

        }

        override protected void FixedUpdateInherit(GameEngineToken token)
        {

        }

        override protected void DestroyInherit(GameEngineToken token)
        {
            if (panelTutorial != null)
            {
                // Runs even when the listener was never added because the tutorial had already
                // been seen; removing an absent listener from a UnityEvent does nothing.
                panelTutorial.GetComponent<Button>().onClick.RemoveListener(ListenerClickEvent);
            }
        }

        public bool IfActivate()
        {
            return isActivated;
        }

        private void ListenerClickEvent()
        {
            // Guards against a second tap saving and resuming again.
            if (!isActivated)
            {
                return;
            }

            isActivated = false;
            PlayerPrefs.SetInt(TutorialShownKey, 1);
            panelTutorial.Deactivate();
            GameEngine.GetInstance().GetManager<GameManager.GameManager>().ResumeGame();
        }
    }
}
