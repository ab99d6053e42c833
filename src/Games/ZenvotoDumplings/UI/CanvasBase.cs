using UnityEngine;

namespace Games.ZenvotoDumplings.UI
{
	/// <summary>
	/// A canvas the game engine sets up and clears, as it does its panels.
	/// </summary>
	public abstract class CanvasBase : MonoBehaviour
	{
		public void Initialize(GameEngine.GameEngineToken token)
		{
			InitializeInherit(token);
		}

		public void Destroy(GameEngine.GameEngineToken token)
		{
			DestroyInherit(token);
		}

		protected abstract void InitializeInherit(GameEngine.GameEngineToken token);
		protected abstract void DestroyInherit(GameEngine.GameEngineToken token);
	}
}
