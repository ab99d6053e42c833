/*
 * Spawns timer prefabs on this panel at a randomly chosen one of its serialized position markers.
 */
using UnityEngine;


namespace Games.ZenvotoDumplings.UI
{
	public class PanelCollectibleTimer : PanelBase
	{
		[SerializeField]
		private Transform[] timerPositions;

		private Managers.TimerManager.Settings.TimerManagerSettings timerManagerSettings;



		protected override void InitializeInherit(GameEngine.GameEngineToken token){
			timerManagerSettings = GameEngine.GameEngine.GetInstance().GetSettings <Managers.TimerManager.Settings.TimerManagerSettings>();
		}

		protected override void DestroyInherit(GameEngine.GameEngineToken token){}



		public GameEngine.Managers.TimerManager.Controllers.TimerController CreateTimer()
		{
			// Only the marker's localPosition is passed on, and the array must hold at least one
			// marker. A TimerController is added to each spawned instance.
			Vector3 position = timerPositions[UnityEngine.Random.Range(0, timerPositions.Length)].localPosition;
			return Core.BRITETIX_Helper.Instantiate(timerManagerSettings.GetTimerPrefab(), GetTransform(), position).gameObject.AddComponent <GameEngine.Managers.TimerManager.Controllers.TimerController>();
		}
	}
}
