namespace Project
{
	/// <summary>
	/// Marks an event that EventManager hands on.
	/// </summary>
	public interface IEvent
	{
	}
}
