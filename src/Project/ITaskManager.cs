/*
 * Adds and removes tasks and reports whether any task is running.
 */
namespace Project
{
	public interface ITaskManager
	{
		void AddTask();
		void RemoveTask();
		bool HasRunningTask();
	}
}
