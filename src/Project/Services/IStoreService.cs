namespace Project.Services
{
	// Управляет покупками в игре
	public interface IStoreService
	{
		// Потратить
		void TakeItem(string itemId, int amount = 1);

		// Получить
		void GiveItem(string itemId, int amount = 1);

		// Проверить баланс
		int GetBalance(string itemId);

		// Имеет ли бесконечное количество
		bool IsUnlimited(string itemId);
	}
}
