namespace Project.Commands
{
	/// <summary>
	/// Takes no parameters, so any inputs must be bound when the command is built.
	/// </summary>
	public interface ICommand
	{
		// Выполнить команду
		void Execute();
	}
}
