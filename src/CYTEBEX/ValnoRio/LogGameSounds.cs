/*
 * Sound player for the log game, reached through the static Instance that Awake sets. Each Play
 * method assigns its clip and starts it only while the AudioSource is silent, so a request made
 * while any clip plays is dropped, not queued, and interrupts nothing.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
	public class LogGameSounds : MonoBehaviour
	{
		public AudioClip TapOnWood;
		public AudioClip TapOnRottenWood;
		public AudioClip GoldenPen;
		public AudioClip BonusTime;
		
		public static LogGameSounds Instance;
		
		public AudioSource Audio;
		
		void Awake()
		{  
			Instance = this;
		}
		
		public void PlayTapWoodSound()
		{  
			if (!Audio.isPlaying) 
			{                
				Audio.clip = TapOnWood;
				Audio.Play();              
			}
		}
		
		public void PlayTapRottenSound()
		{  
			if (!Audio.isPlaying) 
			{                
				Audio.clip = TapOnRottenWood;
				Audio.Play();              
			}
		}
		
		public void PlayTimeSound()
		{  
			if (!Audio.isPlaying) 
			{                
				Audio.clip = BonusTime;
				Audio.Play();              
			}
		}
		
		public void PlayGoldSound()
		{  
			if (!Audio.isPlaying) 
			{                
				Audio.clip = GoldenPen;
				Audio.Play();              
			}
		}
	}

}
