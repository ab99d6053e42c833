namespace Games.ZenvotoMusic
{
	/// <summary>
	/// The scene's parts, each registered by itself in Awake, so the others find it in Start.
	/// </summary>
	public static class ObjectRefernces
	{
		public static GameManager gameManager;
		public static SoundsController soundsController;
		public static BonusSoundsSource bonusSoundsSource;
	}
}
