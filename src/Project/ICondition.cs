namespace Project
{
	/// <summary>
	/// Takes no inputs, so everything it checks comes from the implementer's own state.
	/// </summary>
	public interface ICondition
	{
		// Проверить истинно ли утверждение
		bool CheckCondition();
	}
}
