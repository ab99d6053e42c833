namespace Games.ZenvotoHockey
{
	/// <summary>
	/// The scene's parts, each registered by itself in Awake, so the others find it in Start.
	/// </summary>
	public static class ObjectRiferences
	{
		public static GamaeManager gamaeManager;
		public static Settings settings;
		public static ConveyorController conveyorController;
		public static PenguinController penguinController;
		public static SoundController soundController;
		public static ZenvotoAnimationController zenvotoAnimationController;
		public static ZenvotoSoundController zenvotoSoundController;
		public static BonusSoundsSource bonusSoundsSource;
		public static WallsSoundController wallsSoundController;
	}
}
