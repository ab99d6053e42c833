/*
 * Maps raw key presses to the app's back and menu buttons, each tied to a platform, so a key only
 * counts where that button applies. GetKeyDown makes each property true only in the frame the key
 * goes down.
 */
using UnityEngine;

namespace Project
{
    public class AppInput : IAppInput
    {
        public bool BackButtonPressed
        {
            get { return AndroidBackButtonPressed() || StandaloneBackButtonPressed(); }
        }

        public bool MenuButtonPressed
        {
            get
            {
                return Input.GetKeyDown(KeyCode.Menu) && Application.platform == RuntimePlatform.Android;
            }
        }

        private bool AndroidBackButtonPressed()
        {
            return Input.GetKeyDown(KeyCode.Escape) && Application.platform == RuntimePlatform.Android;
        }

        private bool StandaloneBackButtonPressed()
        {
            return Input.GetKeyDown(KeyCode.Backspace) &&
                (Application.platform == RuntimePlatform.WindowsEditor ||
                    Application.platform == RuntimePlatform.WindowsPlayer);
        }
    }
}
