namespace Games.ZenvotoMusic
{
	/// <summary>
	/// Kind of a falling note: a plain note (the default), a gold note or an alarm clock.
	/// </summary>
	public enum ObjType
	{
		NOTE,
		GOLD_NOTE,
		ALARM
	}
}
