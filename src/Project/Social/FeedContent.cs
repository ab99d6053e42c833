/*
 * Inspector-editable story text, title and picture URL, used as templates for published stories.
 */
using System;
using System.Linq;
using Soomla.Profile;
using UnityEngine;

namespace Project.Social
{
	[Serializable]
	public class FeedContent
	{
		public string title = "Feed";

		[Multiline]
		public string text = "Text";

		[Tooltip("Must start from http:// or https://")]
		public string pictureUrl = string.Empty;

		public void CopyFrom(FeedContent other)
		{
			// A null source leaves the current values, such as the defaults, untouched.
			if (other == null)
				return;

			title = other.title;
			text = other.text;
			pictureUrl = other.pictureUrl;
		}
	}
}
