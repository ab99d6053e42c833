/*
 * Designer-tuned game settings shared through the static current instance; it holds
 * showEveryNthRequest, default 1, the ad spacing that its tooltip describes.
 */
using System;
using UnityEngine;
using TouchScript.Gestures;
using Project.Dialogs;

namespace Project
{
	/// <summary>
	/// Внешние настройки игры, управляемые дизайнером
	/// </summary>
	[Serializable]
	public class ExternalSettings
	{
		public ExternalSettings ()
		{
		}
		
		[Tooltip("Указывает сколько запросов пропустить перед тем, как показать рекламу")]
		public int showEveryNthRequest=1;
		
		public static ExternalSettings current=new ExternalSettings();
		
		
	}

}
