/*
 * Rank table asset that maps an amount, such as total stars, to a rank index, a localized name and
 * progress toward the next rank. Each record gives the minimum amount for its rank, and lookups
 * scan the records in order, so they give sensible results only when amounts increase. The table
 * is loaded from Resources once, or created empty if no asset is found.
 */
using Project.Controllers;
using UnityEngine;

namespace Project
{
	public class PlayerRank : ScriptableObject
	{
		[SerializeField]
		private string defaultName;
		
		[SerializeField]
		private PlayerRankRec[] ranks;
		
		private static PlayerRank _current = null;
		public static PlayerRank current {
			get {
				if (_current == null) {
					_current = Resources.Load<PlayerRank>("PlayerRank");
				}
				if (_current == null) {
					_current = ScriptableObject.CreateInstance<PlayerRank>();
				}
				return _current;
			}
		}
		
		public int GetRankAmount (int rank) {
			if (ranks.Length == 0) { return 0; }
			// Indexes past the end clamp to the last rank.
			if (rank >= ranks.Length) { rank = ranks.Length - 1; }
			return ranks[rank].amount;
		}

		/// <summary>
		/// With thresholds 10 and 30: an amount of 5 gives 5/10 = 0.5, 20 gives (20-10)/(30-10) =
		/// 0.5, and 30 or more gives 1.
		/// </summary>
		public float GetNextRankCompletion (int amount) {
			if (amount < 0 || ranks.Length == 0) { return 1f; }
			for (int i=0; i < ranks.Length; i++) {
				if (amount < ranks[i].amount) {
					if (i == 0) {
						return (float)amount / ranks[i].amount;
					}
					else {
						return (float)(amount-ranks[i-1].amount) / (ranks[i].amount-ranks[i-1].amount);
					}
				}
			}
			return 1f;
		}
		
		public string GetRankName (int rank) {
			if (ranks.Length == 0) { return LocalizationController.GetText(defaultName); }
			if (rank >= ranks.Length) { rank = ranks.Length - 1; }
			return LocalizationController.GetText(ranks[rank].name);
		}
		
		public string GetRankNameByAmount (int amount) {
			var index = GetRankIndexByAmount(amount);
			if (index < 0) { return LocalizationController.GetText(defaultName); }
			return LocalizationController.GetText(ranks[index].name);
		}
		
		public int GetNextAmount (int currentAmount) {
			if (ranks.Length == 0) { return 0; }
			
			// An index of -1 plus one gives 0, so a player with no rank yet gets the first
			// threshold.
			var rankIndex = GetRankIndexByAmount(currentAmount)+1;
			return GetRankAmount(rankIndex);
		}
		
		public int GetRankIndexByAmount (int amount) {
			// Returns -1 below the first threshold or for an empty table; e.g. thresholds 10 and
			// 30 give -1 for 5, 0 for 10 to 29, and 1 for 30 and above.
			if (amount < 0 || ranks.Length == 0) { return -1; }
			for (int i=0; i < ranks.Length; i++) {
				if (amount < ranks[i].amount) {
					return i-1;
				}
			}
			return ranks.Length - 1;
		}
		
		public string FormatText (string text, int amount) {
			text = text.Replace("{rank}", GetRankNameByAmount(amount));
			return text;
		}
		
		// inner classes
		
		[System.Serializable]
		private class PlayerRankRec
		{
			// text id
			public string name = "Ранг";
			// min amount
			public int amount = 1;
		}
	}
}
