/*
 * Canvas with no setup or teardown of its own; both inherited hooks do nothing.
 */
using UnityEngine;

namespace Games.ZenvotoDumplings.UI
{	
	public class CanvasTutorial : CanvasBase
	{
		protected override void InitializeInherit(GameEngine.GameEngineToken token){}

		protected override void DestroyInherit(GameEngine.GameEngineToken token){}
	}
}
