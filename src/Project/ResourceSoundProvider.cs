/*
 * Supplies an audio clip by loading the named Resources asset anew on every GetSound call.
 */
using UnityEngine;

namespace Project
{
	public class ResourceSoundProvider : SoundProvider
	{
		private string _resourceName;

		public ResourceSoundProvider(string resourceName)
		{
			_resourceName = resourceName;
		}

		public override AudioClip GetSound()
		{
			return Resources.Load<AudioClip>(_resourceName);
		}
	}
}
