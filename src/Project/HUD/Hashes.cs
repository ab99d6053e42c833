using UnityEngine;

namespace Project.HUD
{
	/// <summary>
	/// Animator parameters of the HUD.
	/// </summary>
	public static class Hashes
	{
		public static readonly int changedTrigger = Animator.StringToHash("Changed");
	}
}
