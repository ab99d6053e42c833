using System;

namespace Project
{
	/// <summary>
	/// One player's line in a leaderboard; the rank is set when the board is sorted.
	/// </summary>
	public class LeaderboardScore
	{
		public string userId;
		public int score;
		public int rank;
		public DateTime scoredAt;

		public LeaderboardScore(string userId) : this(userId, 0, DateTime.MinValue)
		{
		}

		public LeaderboardScore(string userId, int score, DateTime scoredAt)
		{
			this.userId = userId;
			this.score = score;
			this.scoredAt = scoredAt;
		}
	}
}
