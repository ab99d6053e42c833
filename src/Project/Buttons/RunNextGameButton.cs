/*
 * Runs the game that GameOpenChecker last recorded as newly unlocked by stars.
 */
using UnityEngine;

namespace Project.Buttons
{
	public class RunNextGameButton : CustomButton 
	{
		public RunNextGameButton()
		{

		}

		protected override void DoOnClick()
		{
			App.RunGame(HappenedEvents.Global.LastOpenedGame);
		}
	}
}
