/*
 * Plays the honey clip on one audio source, ignoring requests while that source is still playing
 * anything.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio {
	public class BeeSounds : MonoBehaviour {
		public static BeeSounds Instance;
		public AudioSource Audio;
		public AudioClip EatHoneySound;
		public void Awake() { Instance = this; }

		public void PlayHoneySound() {
			if (!Audio.isPlaying) {
				Audio.clip = EatHoneySound;
				Audio.Play ();
			}
		}
	}
}
