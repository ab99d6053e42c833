using UnityEngine;

namespace Project.Views
{
	/// <summary>
	/// Five stars, as many lit as were won, each with the score it needs.
	/// </summary>
	public class StarsView : MonoBehaviour
	{
		[SerializeField]
		GameObject[] stars;
		[SerializeField]
		GameObject[] scoreLabels;

		public void SetScores(int[] scores)
		{
			for (int i = 0; i < scoreLabels.Length && i < scores.Length; i++)
			{
				UIHelper.SetText(scoreLabels[i], scores[i].ToString());
			}
		}

		public void SetStars(int count)
		{
			for (int i = 0; i < stars.Length; i++)
			{
				UIHelper.Activate(stars[i], i < count);
			}
		}
	}
}
