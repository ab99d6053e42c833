using UnityEngine;

namespace Project.Views
{
	/// <summary>
	/// The medal of a leaderboard rank: gold, silver and bronze for the first three, the rank
	/// itself below them, nothing for -1.
	/// </summary>
	public class MedalView : MonoBehaviour
	{
		[SerializeField]
		GameObject[] medals;
		[SerializeField]
		GameObject rankLabel;

		public void SetRank(int rank)
		{
			for (int i = 0; i < medals.Length; i++)
			{
				UIHelper.Activate(medals[i], rank == i + 1);
			}
			UIHelper.SetText(rankLabel, rank > 0 ? rank.ToString() : string.Empty);
		}
	}
}
