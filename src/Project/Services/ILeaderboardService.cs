/*
 * Leaderboard access with callback results: loading hands back a Leaderboard, updating posts one
 * user's score, and both callbacks receive error text.
 */
namespace Project.Services
{
	public interface ILeaderboardService
	{
		// Загрузить данные игроков в таблице результатов
		void LoadLeaderboard    (Leaderboard leaderboard, LoadLeaderboardCallback callback);
		/// <summary>
		/// Overload that loads only the entries for the given user ids.
		/// </summary>
		void LoadLeaderboard    (Leaderboard leaderboard, string[] userIds, LoadLeaderboardCallback callback);
		
		// Обновить данные в таблице результатов
		void UpdateLeaderboard  (string leaderboardId, string userId, int score, UpdateLeaderboardCallback callback);
	}
	
	public delegate void LoadLeaderboardCallback(Leaderboard leaderboard, string errorText);
	public delegate void UpdateLeaderboardCallback(string errorText);
}
