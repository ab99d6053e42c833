/*
 * Plays the character's animations and matching random sounds through a SkeletonAnimation
 * component and the sibling ZenvotoSoundController found in Awake. Joy and sad share one 3-second
 * cooldown based on animationTime; kick and idle play at once and do not touch it.
 */
using UnityEngine;

namespace Games.ZenvotoHockey
{
	public class ZenvotoAnimationController : MonoBehaviour 
	{
	
		private int hashJoy;
		private int hashSad;
		private int hashKick;
		private int hashIdle;
		
		private SkeletonAnimation animator;

		private ZenvotoSoundController zenvotoSoundController;

		private float animationTime;

		private void Awake()
		{
			ObjectRiferences.zenvotoAnimationController = this;
			animator = GetComponent<SkeletonAnimation>();

			zenvotoSoundController = GetComponent<ZenvotoSoundController>();
		}

		private void Start () {}


		public void PlayJoy()
		{
			// A request within 3 seconds of the last joy or sad returns without playing: after one
			// at 2.0, requests are refused before 5.0.
			if (animationTime + 3 > Time.time)
			{
				return;
			}
			animationTime = Time.time;
			animator.Reset();
			animator.timeScale = 1;
			zenvotoSoundController.ZenvotoPlayRandomSound("Funny");
			animator.AnimationName = "zenvoto_lol";
		}

		public void PlayKick()
		{
			animator.timeScale = 3;
			animator.Reset();
			animator.AnimationName = "zenvoto_stryke";
		}

		public	void PlaySad()
		{
			if (animationTime + 3 > Time.time)
			{
				return;
			}

            // Playing sad clears the bonus flag set by either bonus.
            if (ObjectRiferences.gamaeManager.GetTookBonus())
            {
                ObjectRiferences.gamaeManager.ResetTookBonus();
            }

            animationTime = Time.time;
			animator.Reset();
			animator.timeScale = 1 ;
			zenvotoSoundController.ZenvotoPlayRandomSound("Sad");
			
			animator.AnimationName = "zenvoto_sad";
		}

		public	void PlayIdle()
		{
			animator.timeScale = 1;
			zenvotoSoundController.ZenvotoPlayRandomSound("Idle");
			animator.AnimationName = "zenvoto_idle";
		}
	}
}
