namespace Project
{
	/// <summary>
	/// The game catalogue plus star counts. GetRequiredStars ties opening a game to a star
	/// threshold.
	/// </summary>
	public interface IGameManager
	{
		// Получить игры по идентификатору
		Game GetGame(string id);

		// Получить все игры
		Game[] GetAllGames();

		// Количество всех звёзд во всех играх всех режимов сложности
		int GetTotalStarsCount();
		
		// Максимально необходимое количество звёзд для открытия сцен игры
		int GetMaxRequiredStarsCount();

		/// Количество необходимых звёзд для открытия игры
		int GetRequiredStars(Game game);
	}
}
