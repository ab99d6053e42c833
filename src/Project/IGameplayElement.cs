namespace Project
{
	// Интерфейс для игровых элементов

	public interface IGameplayElement
	{
		// Вызывается при начале игры
		void GameStart(IGameplayContext context);

		// Вызывается каждый кадр во время игры
		void GameUpdate(IGameplayContext context);

		// Вызывается при окончании игры
		void GameFinish(IGameplayContext context);
	}
}
