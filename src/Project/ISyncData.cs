namespace Project
{
	/// <summary>
	/// The serializer is passed in on each call, so setting and getting can use the same format.
	/// </summary>
	public interface ISyncData
	{
		// Установить данные для синхронизации
		void SetSyncData(IObjectSerializer serializer, string data);
		
		// Получить данные для синхронизации
		string GetSyncData(IObjectSerializer serializer);
	}
}
