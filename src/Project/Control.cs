using System.Collections.Generic;
using UnityEngine;

namespace Project
{
	/// <summary>
	/// Overlay controls (panels over a screen): shown or focused ones are remembered, and closing
	/// from inside a control hides the nearest one that holds the caller.
	/// </summary>
	public static class Control
	{
		static readonly List<GameObject> _controls = new List<GameObject>();

		public static void ShowControl(GameObject control)
		{
			if (control == null)
			{
				return;
			}
			_controls.Remove(control);
			_controls.Add(control);
			control.SetActive(true);
		}

		/// <summary>
		/// Shows the control in front of the others.
		/// </summary>
		public static void FocusControl(GameObject control)
		{
			if (control == null)
			{
				return;
			}
			ShowControl(control);
			control.transform.SetAsLastSibling();
		}

		public static void CloseControl(GameObject sender)
		{
			if (sender == null)
			{
				return;
			}
			_controls.RemoveAll(c => c == null);
			for (var t = sender.transform; t != null; t = t.parent)
			{
				if (_controls.Contains(t.gameObject))
				{
					_controls.Remove(t.gameObject);
					t.gameObject.SetActive(false);
					return;
				}
			}
		}
	}
}
