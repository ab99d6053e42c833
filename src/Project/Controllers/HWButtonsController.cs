using UnityEngine;

namespace Project.Controllers
{
    /// <summary>
    /// Контроллер аппаратных кнопок.
    /// </summary>
    public class HWButtonsController : MonoBehaviour
    {
        /// <summary>
        /// Gets or sets the menu navigation.
        /// </summary>
        /// <value>The menu navigation.</value>
        [SerializeField]
        private NavigationInfo menuNavigation;

        private void Update()
        {
            // Both checks run, so back and menu pressed in one frame both navigate.
            if (App.Input.BackButtonPressed)
            {
                App.NavigateBack();
            }

            if (App.Input.MenuButtonPressed)
            {
                App.Navigate(menuNavigation);
            }
        }
    }
}
