/*
 * Inspector-editable invite message and picture URL, read by the friend-invite action.
 */
using System;
using UnityEngine;

namespace Project.Social
{
	[Serializable]
	public class InviteContent
	{
		[Multiline]
		public string text = "Присоединяйся!";

		[Tooltip("Must start from http:// or https://")]
		public string pictureUrl = string.Empty;
	}
}
