/*
 * Read-only status of a load request: title, progress, completion, error.
 */
namespace Project
{
	// Запрос загрузки
	public interface ILoadRequest
	{
		string Title   { get; }
		float Progress { get; }
		bool IsDone    { get; }
		bool HasError  { get; }
		string ErrorText { get; }
	}
}
