using Project.Controllers;
using Project.Managers;

// Прототипы главных стандартных функций

namespace Project
{
	/// <summary>
	/// Single access point to app-wide services: input, achievements, games, player and bonus
	/// states, plus navigation, game launch and difficulty changes.
	/// </summary>
	public interface IAppController
	{		
		// Возвращает True если это первый запуск игры
		bool IsFirstRun { get; }

		// Доступ к объекту ввода
		IAppInput Input { get; }

		// Доступ к менеджеру достижений
		IAchievementManager AchievementManager { get; }

		// Доступ к менеджеру игр
		IGameManager GameManager { get; }

		// Доступ к объекту игрока
		IPlayer Player { get; }
		
		// Доступ к менеджеру состояний бонусов
		IBonusStateManager BonusStateManager { get; }

		// Переход по навигации
		void Navigate(NavigationInfo info);
		// Вернуться назад в навигации
		void NavigateBack();
		// Сбросить историю
		void NavigationHistoryClear();

		// Запуск игры
		void RunGame(Game game);
		// Загрузка игры
		void LoadGame(Game game, SelectGameController selectGameController);

		// Изменение сложности игры
		void ChangeDifficulty(DifficultyMode mode);
		
		/// <summary>
		/// Read side of ChangeDifficulty, for callers that need the active mode.
		/// </summary>
		DifficultyMode CurrentDifficulty { get; }
	}
}
