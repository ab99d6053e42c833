namespace Project
{
	/// <summary>
	/// PopulateObject fills an existing instance rather than returning a new one.
	/// </summary>
	public interface IObjectSerializer
	{
		// Сериализовать обьект в строку
		string SerializeObject(object obj);

		// Десериализовать строку в объект
		void PopulateObject(object obj, string data);
	}
}
