/*
 * Per-scene switches for which HUD parts and buttons show during a game.
 */
using UnityEngine;

namespace Project
{        
	public class GameUISettings:MonoBehaviour
	{
		[Header("HUD")]
		public bool showTimer=true;
		public bool showScore=true;
		
		[Header("Buttons")]
		public bool showPauseButton=true;
		public bool showHelpButton=false;
	}
}
