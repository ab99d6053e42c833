namespace Project
{
	/// <summary>
	/// Tells buttons whether input is blocked in their area. Nothing in the app sets up a block,
	/// so input is never blocked.
	/// </summary>
	public class InputBlock
	{
		public bool InArea()
		{
			return false;
		}
	}
}
