/*
 * Steps the app difficulty on click and shows the current difficulty as a localized label. While
 * the button is enabled, the label refreshes whenever the language changes.
 */
using Project.Events;
using Project.Parental;
using UnityEngine;


namespace Project.Buttons
{
    public class ChangeDifficultyButton : CustomButton, IEventListener<LocalizationChangedEvent>
    {
        private void Start()
        {
            updateButtonLabel();
        }

        /// <summary>
        /// Cycles Unknown to Normal to Hard to Easy, and Easy back to Normal.
        /// </summary>
        protected override void DoOnClick()
        {
            DifficultyMode mode = App.CurrentDifficulty;
            if(mode == DifficultyMode.Unknown)
            {
                mode = DifficultyMode.Normal;
            }
            else if(mode == DifficultyMode.Normal)
            {
                mode = DifficultyMode.Hard;
            }
            else if(mode == DifficultyMode.Easy)
            {
                mode = DifficultyMode.Normal;
            }
            else
            {
                mode = DifficultyMode.Easy;
            }
            // The difficulty is changed before the label refresh because updateButtonLabel reads
            // App.CurrentDifficulty.
            App.ChangeDifficulty(mode);
            updateButtonLabel();
        }

        private void updateButtonLabel()
        {
            UILabel label = GetComponentInChildren<UILabel>();
            // The enum name serves as the localization key, so the Hard difficulty looks up the
            // text for "Hard".
            label.text = Controllers.LocalizationController.GetText(App.CurrentDifficulty.ToString());
        }

        void OnEnable()
        {
            Notification<LocalizationChangedEvent>.AddListener(this);
        }

        void OnDisable()
        {
            Notification<LocalizationChangedEvent>.RemoveListener(this);
        }

        #region IEventListener<LocalizationChangedEvent> implementation

        void IEventListener<LocalizationChangedEvent>.HandleEvent(LocalizationChangedEvent e)
        {
            updateButtonLabel();
        }
        #endregion
    }
}
