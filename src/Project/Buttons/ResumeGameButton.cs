/*
 * Resumes paused gameplay through Gameplay.Resume when clicked.
 */
using UnityEngine;

namespace Project.Buttons
{
	public class ResumeGameButton : CustomButton
	{
		public ResumeGameButton ()
		{
		}

        protected override void DoOnClick()
        {
            Gameplay.Resume();
        }
    }
}
