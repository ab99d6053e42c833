namespace Games.ZenvotoHockey
{
	/// <summary>
	/// Phase of a hockey round; a round starts with the tutorial.
	/// </summary>
	public enum StateGame
	{
		TUTORIAL,
		READINESS,
		PRODUCE_PUCK,
		GAME,
		PAUSE,
		ENDGAME
	}
}
