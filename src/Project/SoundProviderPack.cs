/*
 * Picks a random registered provider on each call and returns that provider's clip, so packs can
 * nest.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project
{
	///<summary>
	/// Контейнер для множества провайдеров, выбирающий случайный установленный провайдер
	///</summary>
	public class SoundProviderPack : ISoundProvider
	{
		List<ISoundProvider> _providers = new List<ISoundProvider>();

		public void Add(ISoundProvider provider)
		{
			if (provider == null)
				return;

			_providers.Add(provider);
		}

		public void Remove(ISoundProvider provider)
		{
			if (provider == null)
				return;

			_providers.Remove(provider);
		}

		public AudioClip GetSound()
		{
			if (_providers.Count == 0)
				return null;
			// The result is also null when the chosen provider itself returns null.
			return _providers[UnityEngine.Random.Range(0, _providers.Count)].GetSound();
		}
	}
}
