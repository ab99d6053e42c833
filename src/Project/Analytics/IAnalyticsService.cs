using System.Collections.Generic;

namespace Project.Analytics
{
	public interface IAnalyticsService
	{
		void StartSession();
		void EndSession();

		// Выполняет запись одного собития
		void LogEvent(string eventId, bool timed = false);

		// Выполняет запись одного собития
		void LogEvent(string eventId, Dictionary<string, string> parameters, bool timed = false);

		// Заканчивает выполнение записываемого события
		void EndTimedEvent(string eventId);
	}
}
