/*
 * Localizes a UnityEngine.UI Text in the same way: the authored text is kept as the key, and the
 * translation is applied again on enable, at Start and on each localization change event.
 */
using UnityEngine;
using UnityEngine.UI;
using Project.Controllers;
using Project.Events;

namespace Project.Views
{
    public class TextUiLocalization : MonoBehaviour, IEventListener<LocalizationChangedEvent>
    {
        [SerializeField]
        private Text textField;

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
            if (defaultText == null)
            {
                // Captured once only, so the key stays the original text even after the field has
                // been translated.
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
