/*
 * Exposes a serialized pan transform to other code; the panel has no setup or teardown of its own.
 */
using UnityEngine;


namespace Games.ZenvotoDumplings.UI
{	
    public class PanelPan : PanelBase
	{
        [SerializeField]
        private Transform pan;




		protected override void InitializeInherit(GameEngine.GameEngineToken token){}

		protected override void DestroyInherit(GameEngine.GameEngineToken token){}



        public Transform GetPan(){
            return pan;
        }
    }
}
