/*
 * Shared sound player for the airplane game. Awake publishes it through the static Instance, and
 * other scripts call the Play methods. Each method puts its clip on the one AudioSource only when
 * the clip differs, then restarts playback, so a new request cuts off whatever was playing.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
	public class AirPlaneSounds : MonoBehaviour
	{
		public static AirPlaneSounds Instance;
		
		public AudioSource Audio;
		
		public AudioClip UpSound;
		public AudioClip DownSound;
		public AudioClip Collision;
		public AudioClip Golden;
		public AudioClip TimeSound;
        public AudioClip MoveGold;
        public AudioClip MoveTime;
		
		float curTime = 0;
		
		public void Awake()
		{
			Instance = this;
		}	
		
		void Update()
		{
			if (curTime > 0) curTime -= Time.deltaTime;
		}

        public void PlayUpSound()
        {
        }
		
		public void PlayDownSound()
		{  
		}
		
		public void PlayGoldenSound()
		{
			// Reassigning only on change leaves the clip reference untouched, but Play still
			// restarts it from the beginning.
			if (Audio.clip != Golden) 
			{                
				Audio.clip = Golden;
			}
			
			Audio.Play();
		}
		
		public void PlayTimeSound()
		{  
			if (Audio.clip != TimeSound) 
			{                
				Audio.clip = TimeSound;               
			}
			
			Audio.Play();
		}
		
		public void PlayCollisionSound()
		{  
			if (Audio.clip != Collision) 
			{                
				Audio.clip = Collision;               
			}
			
			Audio.Play();
		}	
	}
}
