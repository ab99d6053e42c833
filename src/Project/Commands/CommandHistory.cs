/*
 * A fixed-size History of commands whose default item is null.
 */
using Project.Collections;

namespace Project.Commands
{
	public class CommandHistory : History<ICommand> 
	{
		public CommandHistory(int size) : base(size, null)
		{
		}
	}
}
