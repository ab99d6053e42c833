using UnityEngine;

namespace CYTEBEX
{
	/// <summary>
	/// An effect on screen: where it is drawn (layer, sorting layer and order of its renderers)
	/// and when it goes; a one-shot effect goes by itself after its lifetime.
	/// </summary>
	public class EffectController : MonoBehaviour
	{
		[SerializeField]
		private float lifetime;

		void Start()
		{
			if (lifetime > 0)
			{
				Destroy(lifetime);
			}
		}

		public EffectController SetOrderInLayer(int order)
		{
			foreach (var r in GetComponentsInChildren<Renderer>(true))
			{
				r.sortingOrder = order;
			}
			return this;
		}

		public EffectController SetSortingLayer(string sortingLayer)
		{
			foreach (var r in GetComponentsInChildren<Renderer>(true))
			{
				r.sortingLayerName = sortingLayer;
			}
			return this;
		}

		public EffectController SetLayer(string layer)
		{
			foreach (var t in GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.layer = LayerMask.NameToLayer(layer);
			}
			return this;
		}

		public void Destroy(float delay = 0)
		{
			Destroy(gameObject, delay);
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}
	}
}
