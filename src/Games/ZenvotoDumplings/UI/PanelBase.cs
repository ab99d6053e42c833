/*
 * Base for UI panels: Initialize runs the subclass setup hook only once until Destroy is called.
 * Destroy always runs the teardown hook and clears the flag, so a later Initialize sets up again.
 * The panel's Transform and GameObject are cached in fields on first request.
 */
using UnityEngine;

using Games.ZenvotoDumplings.GameEngine;

namespace Games.ZenvotoDumplings.UI
{	
	public abstract class PanelBase : MonoBehaviour
	{
		private bool isInitialized = false;

		public void Initialize(GameEngineToken token)
		{
			if (isInitialized == false){
				InitializeInherit(token);
			}
			isInitialized = true;
		}

		public void Destroy(GameEngineToken token)
		{
			isInitialized = false;
			DestroyInherit(token);
		}


		protected abstract void InitializeInherit(GameEngine.GameEngineToken token);
		protected abstract void DestroyInherit(GameEngine.GameEngineToken token);



		private Transform hashTransform = null;
		public Transform GetTransform()
		{
			if (hashTransform != null){
				return hashTransform;
			}

			hashTransform = transform;
			return hashTransform;
		}

		private GameObject hashGameObject = null;
		public GameObject GetGameObject()
		{
			if (hashGameObject != null){
				return hashGameObject;
			}

			hashGameObject = gameObject;
			return hashGameObject;
		}
	}
}
