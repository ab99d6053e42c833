namespace Project
{
	public interface IPlayer
	{
		// Доступ к прогрессу игрока
		IPlayerProgress Progress { get; }

		// Доступ к общей статистике игрока
		PlayerStat GlobalStat { get; }

		// Идентификатор профиля, хранящего данные игрока
		string ProfileId { get; }
		// Отображаемое имя  
		string PlayerName { get; }

		/// <summary>
		/// Rank is exposed three ways: an int, a display name and a float progress value.
		/// </summary>
		int GetRank();
		string GetRankName();
		float GetRankProgress();
	}
}
