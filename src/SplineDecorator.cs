/*
 * On Awake, places frequency rounds of copies of every item evenly along the spline as children of
 * this object, optionally turning each copy to face along the spline.
 */
using UnityEngine;

public class SplineDecorator : MonoBehaviour {

	public BezierSpline spline;
	public int frequency;
	public bool lookForward;

	public Transform[] items;

	void Awake () {
		if (frequency <= 0 || items == null || items.Length == 0) {
			return;
		}
		float stepSize = frequency * items.Length;
		// A looped spline, or a single copy, divides by the copy count. Otherwise the last copy
		// lands exactly at 1: two items with frequency 2 give a step of 1/3, placing copies at 0,
		// 1/3, 2/3 and 1.
		if (spline.Loop || stepSize == 1) {
			stepSize = 1f / stepSize;
		}
		else {
			stepSize = 1f / (stepSize - 1);
		}
		int place = 0;
		for (int p = 0; p < frequency; p++) {
			for (int i = 0; i < items.Length; i++, place++) {
				Transform item = Instantiate(items[i]);
				Vector3 position = spline.GetPoint(place * stepSize);                
                item.localPosition = position;
				if (lookForward) {
					item.transform.LookAt(position + spline.GetDirection(place * stepSize));
				}
				// The copy has no parent when its position is set, so the point becomes its world
				// position, which assigning the parent then keeps.
				item.parent = transform;
			}
		}
	}
}
