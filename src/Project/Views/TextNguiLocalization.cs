/*
 * Localizes an NGUI label. The text the label was authored with becomes the lookup key, and the
 * label is translated again whenever a localization change event arrives while enabled.
 */
using UnityEngine;
using Project.Events;
using Project.Controllers;

namespace Project.Views
{
    public class TextNguiLocalization : MonoBehaviour, IEventListener<LocalizationChangedEvent>
    {
        [SerializeField]
        private UILabel textField;

        private string defaultText;

        private void Start()
        {
            if (defaultText == null)
            {
                defaultText = textField.text;
            }

            textField.text = LocalizationController.GetText(defaultText);
        }

        private void OnEnable()
        {
            // OnEnable runs before Start, so the key is captured here first. Capturing it only
            // once keeps translated text from becoming the key.
            if (defaultText == null)
            {
                defaultText = textField.text;
            }

            textField.text = LocalizationController.GetText(defaultText);
            Notification<LocalizationChangedEvent>.AddListener(this);
        }

        private void OnDisable()
        {
            Notification<LocalizationChangedEvent>.RemoveListener(this);
        }

        #region IEventListener implementation

        public void HandleEvent(LocalizationChangedEvent e)
        {
            textField.text = LocalizationController.GetText(defaultText);
        }

        #endregion
    }
}
