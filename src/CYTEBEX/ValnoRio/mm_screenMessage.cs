/*
 * Each frame raises the object at riseSpeed per second and fades its child TextMesh, destroying
 * the object once lifeTime has passed.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio {
	/// <summary>
	/// A short popup text ("+10") that rises and fades, then goes.
	/// </summary>
	public class mm_screenMessage : MonoBehaviour {
		public float lifeTime = 1f;
		public float riseSpeed = 100f;
		private float timer;
		private TextMesh textMesh;

		public string text {
			get { return textMesh.text; }
			set { textMesh.text = value; }
		}

		void Awake () {
			textMesh = GetComponentInChildren<TextMesh>();
		}

		void Update () {
			timer += Time.deltaTime;
			transform.position += Vector3.up * riseSpeed * Time.deltaTime;
			// Alpha is one minus the elapsed share, so with lifeTime 1 it is 0.75 after 0.25
			// seconds.
			textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, 1f - timer / lifeTime);
			if (timer >= lifeTime) Destroy(gameObject);
		}
	}
}
