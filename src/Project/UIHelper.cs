using UnityEngine;

namespace Project
{
	/// <summary>
	/// Small helpers over the UI; every method accepts a null object and then does nothing.
	/// </summary>
	public static class UIHelper
	{
		public static void Activate(GameObject obj, bool active)
		{
			if (obj != null)
			{
				obj.SetActive(active);
			}
		}

		public static void Activate(GameObject[] objects, bool active)
		{
			if (objects == null)
			{
				return;
			}
			foreach (var obj in objects)
			{
				Activate(obj, active);
			}
		}

		public static void AttachOnClick(GameObject obj, UIEventListener.VoidDelegate handler)
		{
			if (obj != null)
			{
				UIEventListener.Get(obj).onClick += handler;
			}
		}

		public static void DetachOnClick(GameObject obj, UIEventListener.VoidDelegate handler)
		{
			if (obj != null)
			{
				UIEventListener.Get(obj).onClick -= handler;
			}
		}

		/// <summary>
		/// Sets the text of the first label on the object or its children.
		/// </summary>
		public static void SetText(GameObject obj, string text)
		{
			if (obj == null)
			{
				return;
			}
			var label = obj.GetComponentInChildren<UILabel>(true);
			if (label != null)
			{
				label.text = text;
				return;
			}
			var uiText = obj.GetComponentInChildren<UnityEngine.UI.Text>(true);
			if (uiText != null)
			{
				uiText.text = text;
			}
		}

		public static void SetTexture(GameObject obj, Texture texture)
		{
			if (obj == null)
			{
				return;
			}
			var uiTexture = obj.GetComponentInChildren<UITexture>(true);
			if (uiTexture != null)
			{
				uiTexture.mainTexture = texture;
			}
		}

		/// <summary>
		/// Shows or hides the widgets of the object without deactivating it.
		/// </summary>
		public static void SetEnabled(GameObject obj, bool enabled)
		{
			if (obj == null)
			{
				return;
			}
			foreach (var widget in obj.GetComponents<UIWidget>())
			{
				widget.enabled = enabled;
			}
		}
	}
}
