/*
 * Supplies a Unity AudioClip on request through a single method.
 */
using UnityEngine;

namespace Project
{
	public interface ISoundProvider
	{
		AudioClip GetSound();
	}
}
