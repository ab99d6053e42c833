/*
 * Holds a table of named audio clips and the AudioSource on the same object, and publishes itself
 * through ObjectRefernces in Awake. GetAudioClip returns the first entry whose name matches, or
 * null if none does. SoundPlay assigns that clip and plays it, and SoundPause pauses a source or
 * plays it again; both ignore a null source.
 */
using System;
using UnityEngine;

namespace Games.ZenvotoMusic
{
	public class SoundsController : MonoBehaviour
	{

		[SerializeField] 
		private EventsWithSounds[] eventsWithSounds;

		private AudioSource audioSource;

		void Awake()
		{
			ObjectRefernces.soundsController = this;
			audioSource = GetComponent<AudioSource>();
		}

		void Start()
		{
		}

		public AudioClip GetAudioClip(string eventName)
		{
			foreach (var e in eventsWithSounds)
			{
				if (e.eventName.Equals(eventName))
				{
					return e.audioClip;
				}
			}
			return null;
		}

		public AudioSource GetAudioSource()
		{
			return audioSource;
		}

		public void SoundPlay(AudioSource audioSource, string eventName)
		{
			if (audioSource == null) return;
			audioSource.clip = GetAudioClip(eventName);
			audioSource.Play();
		}

		public void SoundPause(AudioSource audioSource, bool pause)
		{
			if (audioSource == null) return;

			if (pause)
				audioSource.Pause();
			else
				audioSource.Play();
		}

		[Serializable]
		public class EventsWithSounds
		{
			public string eventName;
			public AudioClip audioClip;
		}
	}
}
