/*
 * Declares DialogUtils with a parameterless constructor and no other members.
 */
using UnityEngine;

namespace Project.Dialogs
{
	public class DialogUtils
	{
		public DialogUtils ()
		{
		}
	}
}
