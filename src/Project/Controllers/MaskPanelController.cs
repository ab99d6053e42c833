/*
 * Each frame, shows the mask panel semi-transparent behind the panels that sort above it, and
 * hides the mask when no panel does. The mask's state changes only when that answer changes.
 */
using UnityEngine;

namespace Project.Controllers
{
	public class MaskPanelController : MonoBehaviour
	{
		[SerializeField]
		UIPanel maskPanel;

		bool _currentValue;

		[SerializeField]
		float maskAlpha = 0.6f;

		void Start ()
		{
			_currentValue = maskPanel != null && maskPanel.gameObject.activeSelf;
		}
		
		// Update is called once per frame
		void Update () {
			if (maskPanel != null)
			{
				UpdateMaskPanelTransparency();
			}
		}

		void UpdateMaskPanelTransparency()
		{
			if (maskPanel == null)
			{
				return;
			}

			int panelsCount = 0;
			// Starts far below any real depth. When no panel is above, the mask's depth is left at
			// this value minus one.
			int maxDepth = -10000;

			foreach (var panel in UIPanel.list)
			{
				if (panel == maskPanel)
				{
					continue;
				}
				else if (panel.sortingOrder > maskPanel.sortingOrder)
				{
					if (maxDepth < panel.depth)
					{
						maxDepth = panel.depth;
					}
					panelsCount++;
				}
			}

			var newValue = panelsCount > 0;		// нужно ли заслонять интерфейс
			if (_currentValue != newValue)
			{
				_currentValue = newValue;
				if (newValue)
				{
					// The mask is activated before its alpha is raised, and deactivated only after
					// its alpha is set to 0.
					maskPanel.gameObject.SetActive(newValue);
				}
				var alpha = newValue ? maskAlpha : 0;

				maskPanel.alpha = alpha;
				// The mask sits one depth below the deepest panel above it. For example, panels at
				// depths 5 and 8 put the mask at 7.
				maskPanel.depth = maxDepth - 1;
				
				if (!newValue)
				{
					maskPanel.gameObject.SetActive(newValue);
				}
			}
		}
	}
}
