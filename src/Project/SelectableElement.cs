/*
 * Every frame, mirrors a selected flag onto two state objects, showing one and hiding the other.
 * Static helpers set or read that flag on any GameObject.
 */
using UnityEngine;
using Project;

namespace Project
{
	public class SelectableElement : MonoBehaviour
	{
		public bool selected;
	
		[SerializeField]
		private GameObject selectedState;
		[SerializeField]
		private GameObject unselectedState;

		void Start()
		{
			UpdateState();
		}

		void Update()
		{
			UpdateState();
		}

		private void UpdateState()
		{
			// SetActive is called only when the state differs, so an unchanged flag causes no
			// activation change each frame.
			if (selectedState != null && (selectedState.activeSelf != selected))
			{
				selectedState.SetActive(selected);
			}

			if (unselectedState != null && (unselectedState.activeSelf == selected))
			{
				unselectedState.SetActive(!selected);
			}
		}

		public bool IsSelected()
		{
			return selected;
		}

		/// <summary>
		/// Objects without this component are ignored, and IsObjectSelected reports them as
		/// unselected.
		/// </summary>
		public static void SelectObject(GameObject obj, bool value)
		{
			if (obj == null) return;
			var se = obj.GetComponent<SelectableElement>();
			if (se != null) se.selected = value;
		}

		public static bool IsObjectSelected(GameObject obj)
		{
			if (obj == null) return false;
			var se = obj.GetComponent<SelectableElement>();
			if (se != null) return se.selected;
			return false;
		}
	}
}
