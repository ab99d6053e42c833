/*
 * Runs an ICommand and does nothing when it is null.
 */
namespace Project.Commands
{
    public class Command
	{
		public Command()
		{

		}

		public static void Execute(ICommand command)
		{
			if(command != null)
			{
				command.Execute();
			}
		}
	}
}
