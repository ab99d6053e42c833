namespace Project
{
	/// <summary>
	/// Per-run state handed to every IGameplayElement. Update takes the base frame delta, and Reset
	/// clears the run so the context can serve the next game.
	/// </summary>
	public interface IGameplayContext
	{
		// Обновить данные контекста
		void Update(float baseDeltaTime);
		// Сбросить игровой контекст
		void Reset();
					
		// Доступ к текущей сложности
		DifficultyMode Difficulty { get; }

		// Доступ к текущей игре
		Game Game { get; }
		
		// Счёт
		int Score { get; }

		// Звёзды
		int Stars { get; }

		// Увеличить счёт
		void AddScore(int value);
		
		/// Собрать предмет
		void CollectItem(string itemId, int amount = 1);
		/// Получить количество предметов определённого типа
		int GetItemCount(string itemId);

		// Время 

		MGTime Time { get; }
		
		// Достигнут ли новый рекорд
		bool NewRecordReached();

		// Обработать результаты игры
		void FixResults();

		// Процент выполнения задач
		float GetCompletion();

		// Оценка счёта для звезды
		int GetStarScore(int starNum);

		// Количество достигнутых звёзд
		int GetReachedStars();
	}
}
