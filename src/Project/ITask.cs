namespace Project
{
	// Задача которую можно выполнить целиком
	public interface ITask
	{
		// Выполнить задачу
		void Execute();

		// Прогресс выполнения задачи
		float Progress  { get; }

		// Задача выполнена
		bool IsDone { get; }
	}
}
