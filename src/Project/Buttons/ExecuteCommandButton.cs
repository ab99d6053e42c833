/*
 * Runs the ScriptableCommand asset assigned in the inspector on click; Command.Execute ignores an
 * unassigned command.
 */
using UnityEngine;
using Project.Commands;

namespace Project.Buttons
{
	public class ExecuteCommandButton : CustomButton 
	{
		[SerializeField]
		private ScriptableCommand command;

		public ExecuteCommandButton()
		{

		}

		protected override void DoOnClick ()
		{
			Command.Execute(command);
		}
	}
}
