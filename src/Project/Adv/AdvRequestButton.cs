/*
 * On click, sets the ad request flag that AdvController checks on the next scene load.
 */
using UnityEngine;

namespace Project.Adv
{
	public class AdvRequestButton : MonoBehaviour 
	{
		private void OnClick ()
		{
			AdvService.Request();
		}
	}
}
