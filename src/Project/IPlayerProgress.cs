using System;

namespace Project
{
	public interface IPlayerProgress
	{		
		/// Общее количество набранных звёзд
		int Stars { get; }
		/// Общий счёт
		int TotalScore { get; }
		/// Общее количество всех звёзд
		int TotalStars { get; }
		/// Время последнего изменения
		DateTime ChangedAt { get; }
		
		// Сбросить прогресс
		void Reset();
		
		/// <summary>
		/// Per-game data is keyed by the game id strings that GetGameResult and GameIsOpened also
		/// take.
		/// </summary>
		string[] GetGameNames();
		GameResult GetGameResult(string gameId);
		bool GameIsOpened(string gameId);
		
		/// <summary>
		/// The bool result lets callers tell whether the update took effect.
		/// </summary>
		bool UpdateGameResult(string gameId, GameResult newResult);
		
		/// <summary>
		/// Achievements are tracked by id only. CompleteAchievement takes no partial progress.
		/// </summary>
		string[] GetCompletedAchievements();
		bool AchievementIsCompleted(string achievementId);
		void CompleteAchievement(string achievementId);
		
		// Синхронизировать прогресс с другим прогрессом
		void Sync(IPlayerProgress other);
	}
}
