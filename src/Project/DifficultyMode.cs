namespace Project
{
	/// <summary>
	/// Difficulty of a round; the name is also its localization key.
	/// </summary>
	public enum DifficultyMode
	{
		Unknown,
		Easy,
		Normal,
		Hard
	}
}
