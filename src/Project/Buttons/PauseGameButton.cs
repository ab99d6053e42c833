/*
 * Pauses the current gameplay through Gameplay.Pause when clicked.
 */
using UnityEngine;

namespace Project.Buttons
{
	public class PauseGameButton : CustomButton
	{
		public PauseGameButton ()
		{
		}

        protected override void DoOnClick()
        {
            Gameplay.Pause();
        }
    }
}
