using UnityEngine;
using Project.Controllers;

namespace Project
{
	/// <summary>
	/// Static access to the app controller: every member forwards to Controller, which the
	/// controller sets on itself in Awake.
	/// </summary>
	public static class App
	{
		static readonly InputBlock _inputBlock = new InputBlock();

		public static IAppController Controller { get; set; }

		public static bool IsFirstRun
		{
			get { return Controller.IsFirstRun; }
		}

		public static IAppInput Input
		{
			get { return Controller.Input; }
		}

		public static Project.Managers.IAchievementManager AchievementManager
		{
			get { return Controller.AchievementManager; }
		}

		public static IGameManager GameManager
		{
			get { return Controller.GameManager; }
		}

		public static IPlayer Player
		{
			get { return Controller.Player; }
		}

		public static IBonusStateManager BonusStateManager
		{
			get { return Controller.BonusStateManager; }
		}

		public static InputBlock InputBlock
		{
			get { return _inputBlock; }
		}

		public static DifficultyMode CurrentDifficulty
		{
			get { return Controller.CurrentDifficulty; }
		}

		public static void ChangeDifficulty(DifficultyMode mode)
		{
			Controller.ChangeDifficulty(mode);
		}

		public static void Navigate(NavigationInfo info)
		{
			Controller.Navigate(info);
		}

		public static void NavigateBack()
		{
			Controller.NavigateBack();
		}

		public static void NavigationHistoryClear()
		{
			Controller.NavigationHistoryClear();
		}

		public static void RunGame(Game game)
		{
			Controller.RunGame(game);
		}

		public static void LoadGame(Game game, SelectGameController selectGameController)
		{
			Controller.LoadGame(game, selectGameController);
		}

		/// <summary>
		/// The app has no help content, so asking for help shows nothing.
		/// </summary>
		public static void ShowHelp(GameObject sender, int helpId)
		{
		}
	}
}
