/*
 * Abstract base for sound sources that produce one clip on request.
 */
using UnityEngine;

namespace Project
{
	public abstract class SoundProvider : ISoundProvider
	{
		public abstract AudioClip GetSound();
	}
    
}
