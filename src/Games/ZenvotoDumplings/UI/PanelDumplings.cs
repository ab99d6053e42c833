/*
 * Spawns dumplings, golden dumplings or timer objects at spawn positions found among this panel's
 * children. A new object starts at a ShowPositionStart point and is shown part way along the
 * offset of its ShowPositionEnd. It keeps the start point as its hide position.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

using Games.ZenvotoDumplings.GameEngine.Managers.DumplingsManager.Controllers;
using Games.ZenvotoDumplings.GameEngine.Managers.TimerManager.Controllers;

namespace Games.ZenvotoDumplings.UI
{
	public class PanelDumplings : PanelBase
	{
		private List<SpawnPosition> spawnPositions;
		private SpawnPosition prevSpawnPosition;

		private Managers.DumplingsManager.Settings.DumplingsSettings dumplingsSettings;
		private Managers.TimerManager.Settings.TimerManagerSettings timerManagerSettings;

		private float visiblePercent;

		public class SpawnPosition
		{
			public Transform showPositionStart;
			public Transform showPositionEnd;

			public Transform GetShowPositionStart(){
				return showPositionStart;
			}
			public Transform GetShowPositionEnd(){
				return showPositionEnd;
			}
		}


		protected override void InitializeInherit(GameEngine.GameEngineToken token)
		{
			dumplingsSettings = GameEngine.GameEngine.GetInstance().GetSettings <Managers.DumplingsManager.Settings.DumplingsSettings>();
			timerManagerSettings = GameEngine.GameEngine.GetInstance().GetSettings <Managers.TimerManager.Settings.TimerManagerSettings>();

			spawnPositions = new List<SpawnPosition>();
			visiblePercent = 0.5f;

			List<Transform> children = Core.BRITETIX_Helper.FindChildrenByName(GetTransform(), "ShowPositionStart", 1);
			foreach (Transform child in children)
			{
				Transform endTransform = Core.BRITETIX_Helper.FindChildByName(child, "ShowPositionEnd", 1);
				SpawnPosition spawnPosition = new SpawnPosition {
					showPositionStart = child,
					showPositionEnd = endTransform
				};

				spawnPositions.Add(spawnPosition);
			}

		}

		protected override void DestroyInherit(GameEngine.GameEngineToken token)
		{
		}

		/// <summary>
		/// Never returns the same position twice in a row: the last pick is held out of the list
		/// and put back on the next call. With A, B and C, picking B leaves [A, C]. Picking A next
		/// appends B and removes A, leaving [C, B]. The index is taken before the append, so it
		/// still points at the pick. Once a pick is held out, at least two positions are needed.
		/// </summary>
		private SpawnPosition GetSpawnPosition()
		{
			int index = UnityEngine.Random.Range(0, spawnPositions.Count);
			SpawnPosition position = spawnPositions[index];
			if (prevSpawnPosition != null){
				spawnPositions.Add(prevSpawnPosition);
			}
			spawnPositions.RemoveAt(index);
			prevSpawnPosition = position;
			return position;
		}


		public DumplingController CreateDumpling(bool isGolden, bool isTimer)
		{
			SpawnPosition position = GetSpawnPosition();
			Transform dumplingTransform;
			// Timer spawns use the timer prefab whatever isGolden is, though SetGolden still
			// receives the flag.
			if (isTimer){
				dumplingTransform = timerManagerSettings.GetTimerPrefab();
			} else {
				dumplingTransform = isGolden ? dumplingsSettings.GetDumplingGoldenPrefab() : dumplingsSettings.GetDumplingPrefab();
			}

			DumplingController dumpling = Core.BRITETIX_Helper.Instantiate(dumplingTransform, GetTransform(), position.GetShowPositionStart().localPosition).gameObject.AddComponent <DumplingController>();
			if (isTimer){
				dumpling.ActivateTimerBehaviour();
			}

			// The shown point is start plus the end's localPosition scaled by visiblePercent
			// (0.5); start (0,-2,0) with end (0,4,0) gives (0,0,0).
			dumpling.Show(position.GetShowPositionStart().localPosition + position.GetShowPositionEnd().localPosition*visiblePercent);
			dumpling.SetHidePosition(position.GetShowPositionStart().localPosition);

            dumpling.SetGolden(isGolden);

			return dumpling;
		}
	}
}
