/*
 * Stores clips and returns a random one for each GetSound call, or null when it is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project
{
	///<summary>
	/// Контейнер для множества клипов. Выбирающий случайный клип
	///</summary>
	public class SoundPack : ISoundProvider
	{
		private List<AudioClip> _clips = new List<AudioClip>();

		public void Add(AudioClip clip)
		{
			if (clip == null)
				return;

			_clips.Add(clip);
		}

		public void AddRange(AudioClip[] clips)
		{
			if (clips == null)
				return;

			// Unlike Add, this keeps null entries inside the array.
			_clips.AddRange(clips);
		}

		public void Remove(AudioClip clip)
		{
			if (clip == null)
				return;

			_clips.Remove(clip);
		}

		public void Clear()
		{
			_clips.Clear();
		}
		
		public AudioClip GetSound()
		{
			if (_clips.Count == 0)
				return null;
			// Integer Random.Range excludes the upper bound, so with 3 clips the index is 0, 1 or
			// 2.
			return _clips[UnityEngine.Random.Range(0, _clips.Count)];
		}
	}
}
