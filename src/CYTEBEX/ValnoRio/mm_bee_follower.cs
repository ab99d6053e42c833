/*
 * Sets every child sprite's alpha to f and stops all child particle systems, looking them up again
 * on each call.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio {
	public class mm_bee_follower : mm_follower {

		public override void followerAction(float f) {

			SpriteRenderer[] sr = GetComponentsInChildren<SpriteRenderer>();
			
			foreach (SpriteRenderer sprend in sr) {
				Color tempColor = sprend.color;
				sprend.color = new Color(tempColor.r, tempColor.g, tempColor.b, f);
			}
			
			ParticleSystem[] ps = GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem particles in ps) {
				particles.Stop();
			}
		}
	}
}
