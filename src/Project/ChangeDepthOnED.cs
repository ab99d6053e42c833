/*
 * Raises the target widget's depth by one while this component is enabled, and lowers it again on
 * disable.
 */
using UnityEngine;

namespace Project
{
	public class ChangeDepthOnED : MonoBehaviour
	{
		[SerializeField]private UIWidget tabObj;

		private void OnEnable ()
		{
			if (tabObj != null) tabObj.depth++;
		}

		private void OnDisable ()
		{
			if (tabObj != null) tabObj.depth--;
		}
	}
}
