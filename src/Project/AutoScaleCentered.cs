/*
 * Every frame, scales this object and sets its local y offset based on how close its parent
 * UIWidget's world center is to x = 0.
 */
using UnityEngine;

namespace Project
{
	public class AutoScaleCentered : MonoBehaviour {

		[Header("Scaling")]
		[SerializeField]	
		private Vector3 scaleFrom = Vector3.one;
		[SerializeField]
		private Vector3 scaleTo = Vector3.one;
		[SerializeField]
		private float range = 1f;

		[Header("Y Offset")]
		[SerializeField]
		private float offsetFrom;
		[SerializeField]
		private float offsetTo;

		private UIWidget widget;

		private void Start()
		{
			widget = GetComponentInParent<UIWidget>();
			UpdateScale();
		}

		private void Update()
		{
			UpdateScale();
		}

		private void UpdateScale()
		{
			// Without a widget in the parents, the transform is left unchanged.
			if (widget == null) return;

			var widgetPosition = widget.worldCenter;
				
			var scale = scaleFrom;
			var offset = offsetFrom;

			// Inside the range, values blend linearly toward the To values. With range 1 and x =
			// 0.25, distance is 0.25, so scale and offset move 75 percent of the way. At or beyond
			// the range, and always when range is zero or less, the From values apply.
			if (Mathf.Abs(widgetPosition.x) < range)
			{
				var distance = Mathf.Abs(widgetPosition.x) / range;
				scale += (scaleTo - scaleFrom) * (1f - distance);
				offset += (offsetTo - offsetFrom) * (1f - distance);
			}

			// Only local y is overwritten; local x and z are kept.
			transform.localPosition = new Vector3(transform.localPosition.x, offset, transform.localPosition.z);

			transform.localScale = scale;
		}
	}
}
