/*
 * Runs the game from the current gameplay context again on click.
 */
using UnityEngine;

namespace Project.Buttons
{
	public class RunLastGameButton : CustomButton 
	{
		public RunLastGameButton()
		{

		}

		protected override void DoOnClick()
		{
			App.RunGame(Gameplay.Context.Game);
		}
	}
}
