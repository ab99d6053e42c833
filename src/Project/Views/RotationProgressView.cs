/*
 * Rotates this transform around an axis by an angle interpolated from minAngle to maxAngle by
 * progress. LerpAngle takes the shorter way round, e.g. going from 0 to 270 at half progress gives
 * -45.
 */
using UnityEngine;
using Project.Progresses;

namespace Project.Views
{
	public class RotationProgressView : ProgressView
	{
		[SerializeField]
		private float minAngle;
		[SerializeField]
		private float maxAngle;
		private Transform target;
		
		[SerializeField]
		private Vector3 rotateAround = Vector3.forward;
		
		void Update () {
			if (target == null) {
				target = this.transform;
			}
			
			target.localRotation = calcRotation();
		}

		private Quaternion calcRotation () {
			float angle = Mathf.LerpAngle(minAngle, maxAngle, GetProgress());
			return Quaternion.AngleAxis(angle, rotateAround);
		}

	}
}
