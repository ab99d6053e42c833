using UnityEngine;

namespace CYTEBEX.ValnoRio {
	/// <summary>
	/// Stays on its target; once the target is gone it fades out over fadeTime and goes.
	/// </summary>
	public class mm_follower : MonoBehaviour {
		public Transform target;
		public float fadeTime = 0.5f;
		private float alpha = 1f;

		void Update () {
			if (target) {
				transform.position = target.position;
				return;
			}
			alpha -= Time.deltaTime / fadeTime;
			followerAction(Mathf.Max(alpha, 0));
			if (alpha <= 0) Destroy(gameObject);
		}

		public virtual void followerAction(float f) {
		}
	}
}
