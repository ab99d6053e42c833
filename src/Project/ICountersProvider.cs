namespace Project
{
	/// <summary>
	/// Counters are looked up by string name. The signature fixes no result for an unknown name.
	/// </summary>
	public interface ICountersProvider
	{
		// Получить счётчик по имени
		ICounter GetCounter(string name);
	}
}
