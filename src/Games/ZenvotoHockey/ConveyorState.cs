namespace Games.ZenvotoHockey
{
	/// <summary>
	/// Phase of the puck conveyor; it waits until the round asks for a puck.
	/// </summary>
	public enum ConveyorState
	{
		WAIT,
		PRODUCES,
		PUCK_TRANSITION_TO_THE_GAME,
		PUCK_IN_GAME
	}
}
