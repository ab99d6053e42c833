namespace Games.ZenvotoMusic
{
	/// <summary>
	/// Phase of a music round; a round starts with the tutorial.
	/// </summary>
	public enum StateGame
	{
		TUTORIAL,
		READINESS,
		GAME,
		PAUSE,
		ENDGAME
	}
}
