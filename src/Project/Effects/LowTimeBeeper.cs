/*
 * While a round is playing with its timer between zero and lowTimeValue seconds, beeps once a
 * second at a rising pitch, then plays the time-over clip if time ran out. _active stops Update
 * from starting a second ProcessBeeps coroutine while one runs.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace Project.Effects
{
	public class LowTimeBeeper:MonoBehaviour
	{
		bool _active=false;
		AudioSource _audioSrc;

		[SerializeField]AudioClip lowTimeSound;
		[SerializeField]AudioClip timeOverSound;
		[SerializeField]
		float lowTimeValue=5;
		[SerializeField]float pitchRange;
		
		void Start()
		{
			_audioSrc=GetComponent<AudioSource>();
			if(_audioSrc==null)
			{
				_audioSrc=gameObject.AddComponent<AudioSource>();
				_audioSrc.playOnAwake=false;
			}
		}
		
		void Update()
		{
			if(_audioSrc==null)
			{
				return;
			}
			if(!_active&&TimeIsLow())
			{
				StartCoroutine(ProcessBeeps());
			}
		}

		private bool TimeIsLow()
		{
			return Gameplay.IsPlaying&&Gameplay.Context.Time.TimerValue>0&&Gameplay.Context.Time.TimerValue<lowTimeValue;
		}

		IEnumerator ProcessBeeps()
		{
			_active=true;
			_audioSrc.clip=lowTimeSound;
			while(TimeIsLow())
			{
				// With pitchRange 0.5, lowTimeValue 5 and 2 seconds left, pitch is 1 + 0.5 -
				// 0.5*2/5 = 1.3, nearing 1.5 as the timer nears zero.
				float pitch=1+(pitchRange>0?(pitchRange-pitchRange*Gameplay.Context.Time.TimerValue/lowTimeValue):0);
				_audioSrc.pitch=pitch;
				_audioSrc.Play();
				yield return new WaitForSeconds(1);
			}
			if(Gameplay.Context.Time.IsOver)
			{
				_audioSrc.clip=timeOverSound;
				_audioSrc.Play();
			}
			_active=false;
		}
	}
}
