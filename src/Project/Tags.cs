namespace Project
{
	/// <summary>
	/// Tags of scene objects the code looks up.
	/// </summary>
	public static class Tags
	{
		public const string gameController = "GameController";
		public const string loadingTitle = "LoadingTitle";
	}
}
