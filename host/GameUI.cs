// The app's part of every game scene: in-game UI (HUD, pause, time over with the bonus item and the mini shop),
// music, achievements and analytics of the round, as the app joins a game scene.
using Project;
using Project.Analytics;
using Project.Buttons;
using Project.Checkers;
using Project.Controllers;
using Project.Effects;
using Project.HUD;
using Project.Views;
using UnityEngine;
using static Host.Build;

namespace Host {

	/// <summary>
	/// Builds the app's in-game objects in code: RegisterPrefabs is called once per process from
	/// HostApp.Setup, and each game scene builder calls Add as its last step.
	/// </summary>
	static class GameUI {

		/// <summary>
		/// Registers one effect prefab per value of the effect enum, plus the pause dialog prefab.
		/// Prefab is given a builder lambda rather than a finished object.
		/// </summary>
		public static void RegisterPrefabs() {
			foreach( CYTEBEX.HelperEffects.EffectType type in System.Enum.GetValues(typeof(CYTEBEX.HelperEffects.EffectType)) ) {
				// A value counts as one-shot when its name starts with TAP or when it is
				// BULK_PELMEN; those effects get a lifetime of 1.5, and every other value gets 0.
				var oneShot = type.ToString().StartsWith("TAP") || type == CYTEBEX.HelperEffects.EffectType.BULK_PELMEN;
				// The enum name serves as both the prefab path and the sprite path, so BULK_PELMEN
				// loads the sprite "Effects/BULK_PELMEN". The foreach variable and oneShot are
				// fresh on each pass, so every lambda keeps its own values.
				Prefab("Effects/" + type, go => {
					go.Add<SpriteRenderer>().sprite = Asset<Sprite>("Effects/" + type);
					go.Add<CYTEBEX.EffectController>().Set("lifetime", oneShot ? 1.5f : 0f);
				});
			}
			// The DialogController is handed the Content child, so the labels and buttons built
			// below hang from content, not from the root that carries the UIPanel.
			Prefab("Dialogs/PauseDialog", root => {
				var panel = root.Add<UIPanel>();
				panel.sortingOrder = 10;
				panel.depth = 10;
				var content = Obj("Content", root);
				root.Add<Project.Dialogs.DialogController>().content = content;
				root.Add<PauseDialogController>();
				var view = content.Add<MessageDialogView>();
				view.Set("titleLabel", Label(content, "Title", "", false, 0, 120));
				view.Set("textLabel", Label(content, "Text", "", false, 0, 40));
				// Resume, Restart and Home sit on one row at y -120, 200 apart (x -200, 0 and
				// 200).
				Button(content, "ResumeButton", "RESUME", true, -200, -120).Add<ResumeGameButton>();
				Button(content, "RestartButton", "RESTART", true, 0, -120).Add<RestartGameButton>();
				Button(content, "HomeButton", "HOME", true, 200, -120).Add<AppNavigationButton>().Set("navigateTo", Nav("GameList"));
			});
		}

		/// <summary> Adds the app's in-game UI to a game scene when the app runs it (a game scene started on its own
		/// has the game's parts only); its elements come after the game's own. </summary>
		public static GameObject Add( string gameId ) {
			// Without a running app controller nothing is built and null is returned; the scene
			// builders in this program ignore the return value.
			if( App.Controller == null ) return null;
			var game = Asset<Game>("Games/" + gameId);
			var ui = UIRoot("App UI");
			var settings = Obj("GameUISettings", ui);
			settings.tag = Tags.gameController;
			settings.Add<GameUISettings>();

			// HUD group: time at top right (500, 320), score at top left (-500, 320), and the
			// pause and help buttons below the time at y 250.
			var playing = Obj("PlayingUI", ui);
			var timer = Obj("TimeHUD", playing, 500, 320);
			Label(timer, "Time", "");
			timer.Add<GameTimeHUD>();
			var score = Obj("ScoreHUD", playing, -500, 320);
			var scoreView = Obj("ScoreView", score);
			Label(scoreView, "Score", "");
			scoreView.Add<ScoreView>();
			score.Add<GameScoreHUD>().Set("view", scoreView);
			var pause = Button(playing, "PauseButton", "PAUSE", true, 560, 250);
			pause.Add<PauseGameButton>();
			var help = Button(playing, "HelpButton", "HELP", true, 400, 250);
			help.Add<ShowHelpButton>();

			// The time-out label is built active and given a delay of 2 for DisableAfterDelay; the
			// controller receives it as timeOutUI.
			var timeOut = Label(ui, "TimeOut", "TIME_OUT", true, 0, 200);
			timeOut.Add<Project.Actions.DisableAfterDelay>().Set("delay", 2f);
			// The time-over group holds the bonus offer and the mini shop and starts inactive.
			// Because the mini shop is its child, the shop can only show while this group is
			// active too.
			var timeIsOver = Obj("TimeIsOver", ui);
			var bonusView = Obj("UseBonus", timeIsOver);
			var useButton = Button(bonusView, "UseButton", "USE", true, -100, -100);
			bonusView.Add<UseBonusView>()
				.Set("amountLabel", Label(bonusView, "Amount", "", false, 0, 50))
				.Set("textLabel", Label(bonusView, "Offer", "", false, 0, 0))
				.Set("useButton", useButton);
			var miniShop = AppScenes.ShopList(timeIsOver, "MiniShop", "Mini");
			miniShop.Add<MiniShopController>().Set("backButton", Button(miniShop, "MiniShopBack", "BACK", true, -500, 250));
			miniShop.SetActive(false);
			// The offer spends the candy good. The controller gets both the offer group
			// (useBonusControl) and the mini shop (miniShopControl), and the cancel button sits at
			// x 100, opposite USE at x -100.
			timeIsOver.Add<UseBonusController>()
				.Set("useItem", Asset<Good>("Goods/candy"))
				.Set("bonusView", bonusView)
				.Set("cancelButton", Button(timeIsOver, "NoThanksButton", "NO_THANKS", true, 100, -100))
				.Set("timeUnits", "s")
				.Set("enoughText", "Use one of your")
				.Set("notEnoughText", "Buy more")
				.Set("useBonusControl", timeIsOver)
				.Set("miniShopControl", miniShop);
			timeIsOver.SetActive(false);

			var controller = Obj("GameplayUI", ui);
			// Every group and button built above goes to this one controller, along with the
			// Results navigation for game over; building it last means each reference already
			// exists when Set is called.
			controller.Add<GameplayUIController>()
				.Set("pauseDialog", Build.Dialog("Pause"))
				.Set("playingUI", playing)
				.Set("timeOutUI", timeOut)
				.Set("timeIsOverUI", timeIsOver)
				.Set("buttonPause", pause)
				.Set("buttonShowHelp", help)
				.Set("timerHUD", timer)
				.Set("scoreHUD", score)
				.Set("gameOverNavigation", Nav("Results"));

			// The clip path follows the game id, so "hockey" loads "Sounds/hockey_music".
			var music = Obj("GameplayMusic", ui);
			var musicSource = music.Add<AudioSource>();
			musicSource.clip = Asset<AudioClip>("Sounds/" + gameId + "_music");
			musicSource.loop = true;
			music.Add<GameplayMusic>();
			var beeper = Obj("LowTimeBeeper", ui);
			// The beep and time-over clips are shared by all games, not chosen by game id.
			beeper.Add<LowTimeBeeper>().Set("lowTimeSound", Asset<AudioClip>("Sounds/beep")).Set("timeOverSound", Asset<AudioClip>("Sounds/time_over"));
			// Gets the Game asset that Add loaded first, from "Games/" plus the id.
			Obj("Achievements", ui).Add<GameAchievementsChecker>().Set("game", game);
			Obj("GameplayAnalytics", ui).Add<GameplayAnalytics>();
			return ui;
		}
	}
}
