/*
 * Gives the effect a random rotation, then fades and shrinks it linearly over fadeTime seconds of
 * unpaused time and destroys it. At half time it is at half size and half alpha.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio {
	public class mm_tapPoof : MonoBehaviour {

		public float fadeTime = 1;
		private float initialFadeTime;
		private Vector3 initScale;

		void Start () {
			initialFadeTime = fadeTime;
			initScale = transform.localScale;
			transform.rotation = Quaternion.Euler(0,0,Random.Range(0,360));
		}
		
		void Update () {
			if (!Project.Gameplay.Paused) {

				fadeTime -= Project.Gameplay.Context.Time.DeltaTime;
				renderer.material.color = new Color(1, 1, 1, fadeTime/initialFadeTime);
				transform.localScale = initScale*(fadeTime/initialFadeTime);
				if (fadeTime <= 0)
				{
					Destroy(gameObject);
				}
			}
		}
	}
}
