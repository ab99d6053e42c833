/*
 * Tracks which collectable sid sits in each of two serialized cells, with -1 marking an empty
 * cell, and spawns glow prefabs into those cells.
 */
using UnityEngine;


namespace Games.ZenvotoDumplings.UI
{	
	public class PanelCollectableObjectsCells : PanelBase
	{
		private Managers.CollectableObjectsManager.Settings.CollectableObjectsSettings collectableObjectsSettings;

		[SerializeField]
		private Transform cell1;
		[SerializeField]
		private Transform cell2;

		private int cell1Sid;
		private int cell2Sid;




		protected override void InitializeInherit(GameEngine.GameEngineToken token)
		{
			collectableObjectsSettings = GameEngine.GameEngine.GetInstance().GetSettings <Managers.CollectableObjectsManager.Settings.CollectableObjectsSettings>();
			cell1Sid = -1;
			cell2Sid = -1;
		}

		protected override void DestroyInherit(GameEngine.GameEngineToken token){}



		public Transform CreateCollectableObjectGlow(int sid, Transform cell)
		{
			// Any transform other than cell1, including one that is neither cell, is recorded as
			// cell2.
			if (cell == cell1){
				cell1Sid = sid;
			} else {
				cell2Sid = sid;
			}

			return Core.BRITETIX_Helper.Instantiate(collectableObjectsSettings.GetObjectGlowPrefab(sid), cell, Vector3.zero);
		}


		/// <summary>
		/// cell1 is checked first, so if both cells hold the same sid, cell1 is the one returned
		/// here and reset below; an unknown sid gives null and resets nothing.
		/// </summary>
		public Transform GetCell(int sid){
			if (cell1Sid == sid){
				return cell1;
			} else if (cell2Sid == sid){
				return cell2;
			}
			return null;
		}

		public void ResetCell(int sid){
			if (cell1Sid == sid){
				cell1Sid = -1;
			} else if (cell2Sid == sid){
				cell2Sid = -1;
			}
		}



		public Transform GetCell1Transform(){
			return cell1;
		}
		public Transform GetCell2Transform(){
			return cell2;
		}

	}
}
