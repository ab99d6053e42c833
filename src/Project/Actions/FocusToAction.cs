/*
 * When it gets a click message, moves control focus to the configured target object.
 */
using UnityEngine;

namespace Project.Actions
{
	public class FocusToAction : MonoBehaviour 
	{
		[SerializeField]
		private GameObject target;

		private void OnClick()
		{
			Control.FocusControl(target);
		}
	}
}
