namespace Project
{
	/// <summary>
	/// Read-only flags. Nothing in this interface sets or clears them.
	/// </summary>
	public interface IAppInput
	{
		// Кнопка назад нажата
		bool BackButtonPressed { get; }

		// Кнопка меню нажата
		bool MenuButtonPressed { get; }
	}
}
