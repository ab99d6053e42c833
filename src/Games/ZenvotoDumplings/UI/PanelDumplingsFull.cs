/*
 * Spawns the glow prefab for a given collectable sid at the origin of this panel, using the
 * collectable settings fetched at setup.
 */
using UnityEngine;


namespace Games.ZenvotoDumplings.UI
{	
	public class PanelDumplingsFull : PanelBase
	{
		private Managers.CollectableObjectsManager.Settings.CollectableObjectsSettings collectableObjectsSettings;




		protected override void InitializeInherit(GameEngine.GameEngineToken token)
		{
			collectableObjectsSettings = GameEngine.GameEngine.GetInstance().GetSettings <Managers.CollectableObjectsManager.Settings.CollectableObjectsSettings>();
		}

		protected override void DestroyInherit(GameEngine.GameEngineToken token){}



		public Transform CreateCollectableObjectGlow(int sid)
		{
			return Core.BRITETIX_Helper.Instantiate(collectableObjectsSettings.GetObjectGlowPrefab(sid), GetTransform(), Vector3.zero);
		}

	}
}
