/*
 * Central sound player for the butterfly game. Other scripts reach it through the static Instance
 * set in Awake, play one-shot effects on the shared Audio source, and switch the fly sound on
 * FlyAudio between a fast clip and a slow clip.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class ButterFlySounds : MonoBehaviour
    {
        /// <summary>
        /// Holds the instance that ran Awake most recently, so if two exist the later one wins.
        /// </summary>
        public static ButterFlySounds Instance;
        public AudioSource Audio;
        public AudioSource FlyAudio;
        public AudioClip FastFly;
        public AudioClip SlowFly;
        public AudioClip CorrectSound;
        public AudioClip BadSound;
        public AudioClip BonusTime;
        public AudioClip BonusGold;

        public void Awake()
        {
            Instance = this;
        }

	    public void PlayGoldSound ()
	    {
		    Audio.PlayOneShot (BonusGold);
	    }

	    public void PlayTimeSound ()
	    {
		    Audio.PlayOneShot (BonusTime);
	    }
        
        public void PlayCorrectSound()
        {
            Audio.PlayOneShot(CorrectSound);
        }

        public void PlayBadSound()
        {
            Audio.PlayOneShot(BadSound);
        }

        public void FastFlySound()
        {
            // Playback restarts only when the clip actually changes, so calling this every frame
            // does not restart the sound over and over.
            if (FlyAudio.clip != FastFly)
            {
                FlyAudio.clip = FastFly;
                FlyAudio.Play();
            }
        }

        public void SlowFlySound()
        {
            if (FlyAudio.clip != SlowFly)
            {
                FlyAudio.clip = SlowFly;
                FlyAudio.Play();
            }
        }
    }
}
