using UnityEngine;

namespace CYTEBEX
{
	/// <summary>
	/// Shared visual effects: each type is a prefab in Resources/Effects, placed under a parent.
	/// </summary>
	public static class HelperEffects
	{
		public enum EffectType
		{
			CLOCK_GLOW,
			GOLDEN_GLOW,
			TAP_CLOCK,
			TAP_GOLDEN,
			BULK_PELMEN
		}

		/// <summary>
		/// Places the effect under the parent at the local position, scaled uniformly.
		/// </summary>
		public static EffectController GetEffect(EffectType type, Transform parent, Vector3 localPosition, float scale)
		{
			var prefab = Resources.Load<GameObject>("Effects/" + type);
			var effect = (GameObject)Object.Instantiate(prefab);
			effect.transform.SetParent(parent, false);
			effect.transform.localPosition = localPosition;
			effect.transform.localScale = Vector3.one * scale;
			var controller = effect.GetComponent<EffectController>();
			return controller != null ? controller : effect.AddComponent<EffectController>();
		}
	}
}
