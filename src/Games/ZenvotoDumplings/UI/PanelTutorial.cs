/*
 * Tutorial panel whose Activate and Deactivate switch its GameObject on and off; its setup and
 * teardown hooks do nothing.
 */
using UnityEngine;

namespace Games.ZenvotoDumplings.UI
{
    public class PanelTutorial : PanelBase
	{
        protected override void InitializeInherit(GameEngine.GameEngineToken token){}

		protected override void DestroyInherit(GameEngine.GameEngineToken token){}


        public void Activate()
		{
			GetGameObject().SetActive(true);
		}

		public void Deactivate()
		{
			GetGameObject().SetActive(false);
		}
    }
}
