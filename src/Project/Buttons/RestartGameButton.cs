/*
 * Restarts the game held in the gameplay context through App.RunGame.
 */
using UnityEngine;

namespace Project.Buttons
{
	public class RestartGameButton : CustomButton
	{
		public RestartGameButton ()
		{
		}

		protected override void DoOnClick()
		{
            App.RunGame(Gameplay.Context.Game);
        }
    }
}
