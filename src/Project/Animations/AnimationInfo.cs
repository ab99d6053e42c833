/*
 * Serializable animation entries pair an animation name with candidate sounds, and a
 * ScriptableObject pack holds several such entries. Both types pick a random element with
 * UnityEngine.Random.Range, whose integer upper bound is exclusive, and return null when their
 * array is empty.
 */
using System;
using UnityEngine;

namespace Project.Animations
{
    [Serializable]
    public class AnimationInfo
    {
		[Tooltip("Название анимации")]
        public String AnimationName;
		[Tooltip("Список звуков соответствующих этой анимации")]
        public AudioClip[] Sounds;

        public AnimationInfo()
        {
            
        }

        public AudioClip GetRandomSound()
        {
            if (Sounds.Length == 0)
            {
                return null;
            }
            // With 3 sounds, Range(0, 3) yields 0, 1 or 2, so every index is valid.
            int index = UnityEngine.Random.Range(0, Sounds.Length);
            return Sounds[index];
        }
    }

	public class AnimationInfoPack : ScriptableObject 
	{
		public AnimationInfo[] Animations;
		
		public AnimationInfoPack()
		{
			
		}
		
		public AnimationInfo GetRandomAnimation()
		{
			if (this.Animations.Length == 0)
			{
				return null;
			}
			int index = UnityEngine.Random.Range(0, this.Animations.Length);
			return this.Animations[index];
		}
	}
}
