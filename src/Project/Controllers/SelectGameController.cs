/*
 * Fills the game list, then focuses one game. A click on the focused game loads it and, if it is
 * opened, runs it. A locked game instead shows a dialog with the number of missing stars, and then
 * the in-app shop when the shop is available.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Project.Analytics;
using Project.Views;
using Project.Services;
using Project.Dialogs;
using Project.Parental;
using Project.Shop;

namespace Project.Controllers
{
	public class SelectGameController : MonoBehaviour
	{
		[SerializeField]
		GameListView listView;
		
		[SerializeField]
		DialogInfo closedGameDialog;

		[HideInInspector]
		public string ifSceneLoaded;

		void Start()
		{
			StartCoroutine(UpdateListView());
		}

		void OnEnable()
		{
			GameView.OnClick += HandleGameViewClick;
		}
		
		void OnDisable()
		{
			GameView.OnClick -= HandleGameViewClick;
		}

		IEnumerator UpdateListView()
		{
			var games = App.GameManager.GetAllGames();

			yield return null;

			listView.ShowItems(games);

			yield return null;

			// Focus goes to the game from the current gameplay context first. If there is none, it
			// goes to the first opened game with fewer than 5 stars, and otherwise to the first
			// game. With no games at all, null is passed.
			Game focusTo = null;
			if (Gameplay.Context != null)
			{
				focusTo = Gameplay.Context.Game;
			}
			if (focusTo == null)
			{
				foreach (var game in games)
				{
					if (App.Player.Progress.GameIsOpened(game.id))
					{
						var result = App.Player.Progress.GetGameResult(game.id);
						if (result.stars < 5)
						{
							focusTo = game;
							break;
						}
					}
				}
			}
			if (focusTo == null && games.Length > 0)
			{
				focusTo = games[0];
			}
			listView.FocusGame(focusTo);
		}

		void HandleGameViewClick(GameView view)
		{
			// Clicks on any view other than the focused one are ignored.
			if (!listView.IsFocused(view))
			{
				return;
			}

			var game = view.Game;

			AppAnalytics.LogSelectGame (game.id);

			StartCoroutine (RunGame (game));
		}

		IEnumerator RunGame(Game game)
		{
			// Whether the game is opened is read before loading starts.
			bool gameIsOpened = App.Player.Progress.GameIsOpened(game.id);
			ifSceneLoaded = null;
			App.LoadGame (game, this);

			// ifSceneLoaded is cleared before App.LoadGame receives this controller. The wait ends
			// once it holds any value. A value of "false" stops here without running the game.
			while (ifSceneLoaded == null) {
				yield return null;
			}
			if (ifSceneLoaded.Equals("false")) {
				yield break;
			}
			
			if (!gameIsOpened)
			{
				AppAnalytics.LogNoStars();
				// The missing count is the stars the game requires minus the star balance in the
				// store and the stars earned. For example, 30 required, 5 in the store and 20
				// earned gives 5.
				var missStars = App.GameManager.GetRequiredStars(game) - (StoreService.GetBalance("star") + App.Player.Progress.Stars);
				StartCoroutine(showNotAvailableGameDialog(missStars));

				yield break;
			}
			
			App.RunGame(game);
		}

		IEnumerator showNotAvailableGameDialog(int starsMissCount)
		{
			// Picks the word form by number: 11 to 19 use STARS, a last digit of 1 uses STARS1,
			// and a last digit of 2 to 4 uses STARS234. For example, 21 gives STARS1, 12 gives
			// STARS and 23 gives STARS234.
			var lastNumber = starsMissCount % 10;

			string additionalText;
			if (starsMissCount > 10 && starsMissCount < 20) {
				additionalText = LocalizationController.GetText ("STARS");
			} else {
				switch (lastNumber) {

				case 1:
					additionalText = LocalizationController.GetText ("STARS1");
					break;
				case 2:
				case 3:
				case 4:
					additionalText = LocalizationController.GetText ("STARS234");
					break;
				default:
					additionalText = LocalizationController.GetText ("STARS");
					break;

				}
			}

			var replace = new Dictionary<string, string>{
				{ "{stars_count}", starsMissCount.ToString() + " " + additionalText}
			};


			yield return StartCoroutine (Dialog.ShowDialog (closedGameDialog, null, null, replace));

			// The shop is offered only after the dialog has closed.
			if (GameShop.IsAvailable())
			{
				App.Navigate(AppSettings.current.mainInAppNavigation);
			}
		}
	}
}
