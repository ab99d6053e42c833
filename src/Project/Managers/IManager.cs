namespace Project.Managers
{
	/// <summary>
	/// A manager the app controller starts once at launch.
	/// </summary>
	public interface IManager
	{
		void Init();
	}
}
