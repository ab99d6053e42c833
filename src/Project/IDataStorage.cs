namespace Project
{
	// Интерфейс для сохранения и чтения данных из хранилища
	public interface IDataStorage
	{
		// Сохранить данные об объекте под данным именем
		void SaveObjectData(string name, object obj);
		// Прочитать данные об объекте из хранилища
		void LoadObjectData(string name, object obj);
	}
}
