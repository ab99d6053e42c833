/*
 * Holds serialized masks, each a MaskController whose move direction and a speed of 1.5 are
 * applied at setup. A working list starts as a copy of all masks. LockMask takes a mask out so
 * GetRandomMask cannot return it. UnlockMask puts it back at most once and remembers it as the
 * previously used mask.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

using Games.ZenvotoDumplings.Managers.CollectableObjectsManager.Controllers;
namespace Games.ZenvotoDumplings.UI
{	
	public class PanelMasks : PanelBase
	{
		[SerializeField]
		private MaskContainer[] masks;

		[System.Serializable]
		public class MaskContainer
		{
			[SerializeField]
			private MaskController mask;
			[SerializeField]
			private Vector3 moveDirrection;

			internal void Initialize()
			{
				mask.SetMoveDirection(moveDirrection);
				mask.SetSpeed(1.5f);
			}

			public MaskController GetMask(){
				return mask;
			}
			public Vector3 GetMoveDirection(){
				return moveDirrection;
			}

			public void MoveBack(){
				mask.MoveBack();
			}

			public bool IfMovedAside(){
				return mask.IfMovedAside();
			}

			public void MoveAside(){
				mask.MoveAside();
			}

			public Vector3 GetDefaultPosition(){
				return mask.GetDefaultPosition();
			}
		}


		private List<MaskContainer> masksList;
		private MaskContainer prevUsedMask;


		protected override void InitializeInherit(GameEngine.GameEngineToken token)
		{
			masksList = masks.ToList();
			foreach (MaskContainer mask in masksList)
			{
				mask.Initialize();
			}

		}

		protected override void DestroyInherit(GameEngine.GameEngineToken token)
		{
			// Iterates the serialized array rather than the working list, so locked masks are
			// destroyed too.
			foreach (MaskContainer mask in masks)
			{
				mask.GetMask().Destroy();
			}
		}


		public MaskContainer GetRandomMask(){
			// At least one mask must be unlocked.
			return masksList[UnityEngine.Random.Range(0, masksList.Count)];
		}

		/// <summary>
		/// Returns the working list itself, so changes made by callers affect later draws.
		/// </summary>
		public List<MaskContainer> GetMasksList(){
			return masksList;
		}

		public void LockMask(MaskContainer mask){
			masksList.Remove(mask);
		}

		public void UnlockMask(MaskContainer mask)
		{
			if (masksList.Contains(mask) == false){
				masksList.Add(mask);
			}
			prevUsedMask = mask;
		}
		public MaskContainer GetPrevMaskContainer(){
			return prevUsedMask;
		}
	}
}
