/*
 * Service lifecycle contract: start, stop and report a ServiceState value.
 */
namespace Project
{
	public enum ServiceState
	{
		None,
		Starting,
		Running,
		Stopped,
		Stopping,
	}

	public interface IService
	{
		void StartService();
		void StopService();
		ServiceState GetState();
	}
}
