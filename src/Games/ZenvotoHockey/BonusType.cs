namespace Games.ZenvotoHockey
{
	/// <summary>
	/// What a bonus gives: time (clock) or points (star).
	/// </summary>
	public enum BonusType
	{
		CLOCK,
		STAR
	}
}
