/*
 * Acts as the app's single persistent controller. It registers itself in App.Controller, builds
 * the managers, input, storage and navigation history from AppSettings in Awake, and exposes them
 * through its properties. Start counts runs, loads saved data, requests external settings, starts
 * the configured services and logs the run; saved data is written back on pause, on focus loss and
 * on quit. Navigation loads scenes through SceneLoader and keeps a back history. Running a game
 * downloads missing scenes behind dialogs, loads the game scene and takes the required good.
 */
using System.Collections;
using System.Collections.Generic;
using Project.Shop;
using UnityEngine;
using Project.Managers;
using Project.Parental;
using Project.Controllers;
using Project.Dialogs;
using Project.Analytics;
using Project.Bonuses;
using Project.Services;

namespace Project.Core {
	public class CYTEBEXAppController : MonoBehaviour, IAppController {

		[SerializeField] private DialogInfo downloadRequestDialog;
		[SerializeField] private DialogInfo downloadingDialog;
		[SerializeField] private DialogInfo downloadErrorDialog;

		private AchievementManager _achievementManager;
		private GameManager _gameManager;
		private Player _player;
		private NavigationHistory _navHistory;

		private IDataStorage _localStorage;

		private NavigationInfo _lastNavInfo;
		private NavigationInfo _backNavInfo;
		private IBonusStateManager _bonusStateManager;
		private AppInput _input;

		/// <summary>
		/// Stays Normal until ChangeDifficulty is called; the value at the moment a game starts is
		/// what that run's GameplayContext gets.
		/// </summary>
		private DifficultyMode _currentDifficulty = DifficultyMode.Normal;

		public IAppInput Input {
			get {
				return _input;
			}
		}

		public IAchievementManager AchievementManager {
			get {
				return _achievementManager;
			}
		}

		public IGameManager GameManager {
			get {
				return _gameManager;
			}
		}

		public IPlayer Player {
			get {
				return _player;
			}
		}

		public IBonusStateManager BonusStateManager {
			get {
				return _bonusStateManager;
			}
		}

		public void Navigate( NavigationInfo info ) {

			// Requests made while SceneLoader is loading are dropped, not queued.
			if( IsBusy() ) {
				return;
			}

			if (info == null) {
				return; 
			}

			if (!info.active ) {
				return;
			}

			if(info.parentalPermissionRequired) {
				// The navigation waits for the gate's callback, and only success loads the scene.
				ParentalGate.ShowGate( (success) => {
					if( success ) {
						internalNavigate( info );
					} else {
						// A refused gate ends a back navigation where it is.
						_backNavInfo = null;
					}
				});
			} else {
				internalNavigate( info );
			}
		}

		private void internalNavigate( NavigationInfo info ) {

			if( info == null ) {
				return;
			}

			// Only screens that allow back navigation go into history, navigating to the current
			// screen again does not add a duplicate, and going back does not put the screen it
			// leaves onto history.
			if (_lastNavInfo != null && _lastNavInfo.backNavigationAllowed && info != _lastNavInfo && info != _backNavInfo) {
				_navHistory.Push(_lastNavInfo);
			}
			// Cleared after the check, so the back marker covers only the one navigation it was
			// set for.
			_backNavInfo = null;

			_lastNavInfo = info;

			SceneLoader.LoadScene(info.sceneName, info.loaderSceneName);
		}

		public void NavigateBack() {

			if (IsBusy()) {
				return;
			}

			// With no current screen, or one marked quitIfNavigateBack, going back quits the app
			// instead of popping history.
			if (_lastNavInfo == null || _lastNavInfo.quitIfNavigateBack) {
				Debug.Log("Quit app by back.");
				Application.Quit();
				return;
			}

			var navInfo = _navHistory.Pop();
			// Marked so internalNavigate does not push the current screen onto history; the current
			// screen stays current if the navigation does not happen (a refused gate).
			_backNavInfo = navInfo;
			Navigate(navInfo);
		}

		public void NavigationHistoryClear() {
			_navHistory.Clear();
		}

		public void RunGame( Game game ) {
			
			// A game run needs the configured good in stock. Without it, the run is logged, the
			// main in-app screen opens when the shop is available, and the game does not start.
			// With no good configured, every run is allowed.
			if( AppSettings.current.goodRequiredForPlayGame != null
				&& !StoreService.HasItem(AppSettings.current.goodRequiredForPlayGame.itemId) ) {
				
				AppAnalytics.LogNoCandies();
				if( GameShop.IsAvailable() ) {
					Navigate( AppSettings.current.mainInAppNavigation );
				}
				
				return;
			}
			
			StartCoroutine( internalRunGame(game));
		}

		public bool IsBusy() {
			return SceneLoader.Loading;
		}

		/// <summary>
		/// Before Start the count is 0, so this is true. After Start it is true only on the run
		/// that raised the stored count to 1.
		/// </summary>
		public bool IsFirstRun {
			get {
				return _runCount <= 1;
			}
		}

		public void ChangeDifficulty( DifficultyMode mode ) {
			_currentDifficulty = mode;
		}

		public DifficultyMode CurrentDifficulty {
			get {
				return _currentDifficulty;
			}
		}

		//--------------------------------------------------------------------

		private void Awake() {

			// A second controller removes only its own component, so App.Controller keeps the
			// first instance.
			if(App.Controller != null && App.Controller != this) {
				Destroy( this );
				return;
			}

			App.Controller = this;

			// Called on a component, this keeps its whole GameObject alive across scene loads.
			DontDestroyOnLoad( this );

			_input = new AppInput();
			_localStorage = new PlayerPrefsStorage();

			_achievementManager = new AchievementManager();
			_bonusStateManager = new BonusStateManager();
			// The second argument is the game count when allLevelsOpened is set, and 3 otherwise.
			_gameManager = new GameManager(AppSettings.current.games, AppSettings.current.allLevelsOpened ? AppSettings.current.games.Length : 3);
			_player = new Player();
			// History and the current screen both start from defaultNavigation, so the first
			// navigation away can push it onto history if it allows back navigation.
			_navHistory = new NavigationHistory( 20, AppSettings.current.defaultNavigation );
			_lastNavInfo = AppSettings.current.defaultNavigation;
		}

		private void OnDestroy() {

			_input = null;
			_achievementManager = null;
			_gameManager = null;
			_player = null;

			_localStorage = null;
			_bonusStateManager = null;

			if( App.Controller == this ) {
				App.Controller = null;
			}
		}

		/// <summary>
		/// _started is false until Start runs, so the save handlers cannot write before saved data
		/// has been loaded.
		/// </summary>
		private int _runCount;
		private bool _started;
		private void Start() {

			_achievementManager.Init();

			_started = true;

			// For example, a stored count of 4 becomes 5 and is written back at once; a first
			// install reads 0 and stores 1.
			_runCount = PlayerPrefs.GetInt( "app.runCount", 0 );
			_runCount += 1;
			PlayerPrefs.SetInt( "app.runCount", _runCount );

			LoadLocalData();
			LoadExternalSettings();

			// Each service prefab is cloned under its own name, without the "(Clone)" suffix
			// Instantiate adds. The services start first, so the run is logged to them.
			foreach( var rs in AppSettings.current.runServices ) {
				var svc = Instantiate(rs);
				svc.name = rs.name;
			}

			AppAnalytics.LogAppRun( IsFirstRun, _runCount );
		}

		private void OnApplicationPause(bool paused) {

			Debug.Log( "Application.Pause(" + paused + ")" );

			if( paused && _started ) {
				SaveLocalData();
			}
		}

		private void OnApplicationFocus( bool focused ) {

			Debug.Log( "Application.Focus(" + focused + ")" );
			
			if( !focused && _started ) {
				SaveLocalData();
			}
		}

		private void OnApplicationQuit() {

			if( _started ) {
				SaveLocalData();
			}
		}

		private void prepareTestVersion() {
		}

		private void LoadLocalData() {

			// SaveLocalData uses the same four keys. A renamed key must change in both methods, or
			// data saved under the old key is no longer read.
			_localStorage.LoadObjectData( "timers.global", TimerManager.Global );
			_localStorage.LoadObjectData("bonuses.state", _bonusStateManager );
			_localStorage.LoadObjectData("app.dailyBonus", DailyBonus.Current );
			_localStorage.LoadObjectData("progress.data", Player.Progress );
		}

		private void SaveLocalData() {
			
			_localStorage.SaveObjectData( "timers.global", TimerManager.Global );
			_localStorage.SaveObjectData("bonuses.state", _bonusStateManager );
			_localStorage.SaveObjectData("app.dailyBonus", DailyBonus.Current );
			_localStorage.SaveObjectData("progress.data", Player.Progress);
		}

		/// <summary> Подгружает сцены игры асинхронно и сообщает контроллеру выбора игры, готова ли сцена </summary>
		public void LoadGame( Game game, SelectGameController selectGameController ) {
			StartCoroutine( internalLoadGame(game, selectGameController));
		}
		
		/// <summary>
		/// Reports the outcome to the select controller as the string "true" or "false". The result
		/// is also "true" when the scene was already present.
		/// </summary>
		private IEnumerator internalLoadGame( Game game, SelectGameController selectGameController ) {
			
			var sceneName = game.sceneName;
			if( string.IsNullOrEmpty( sceneName ) ) {
				
				selectGameController.ifSceneLoaded = "false";
				yield break;
			}
			
			if( !SceneLoader.SceneIsReady( sceneName ) ) {
				
				Dialog.EnterDialogMode();
				
				var ctx = new DialogContext();
				yield return StartCoroutine( Dialog.ShowDialog( downloadRequestDialog, ctx) );
				if( ctx.ModalResult != ModalResultEnum.Ok ) {
					
					Dialog.ExitDialogMode();
					
					selectGameController.ifSceneLoaded = "false";
					yield break;
				}
				
				// Ожидаем загрузки сцен
				List<string> scenesToLoad = new List<string>();
				// Once the user agrees, every game's missing scene is downloaded in one request,
				// not just the chosen game's scene.
				foreach( var g in _gameManager.GetAllGames() ) {
					if( !SceneLoader.SceneIsReady(g.sceneName) ) {
						scenesToLoad.Add(g.sceneName);
					}
				}
				
				var downloadingCtx = new DialogContext();
				// Not awaited: the downloading dialog stays up while this coroutine polls the
				// request, and it is closed by setting its ModalResult.
				StartCoroutine( Dialog.ShowDialog(downloadingDialog, downloadingCtx) );
				
				var downloadRequest = SceneLoader.DownloadScenes( scenesToLoad.ToArray() );
				while(!downloadRequest.IsDone) {
					yield return null;
				}
				
				yield return new WaitForSeconds( 1 );
				downloadingCtx.ModalResult = ModalResultEnum.Ok;
				yield return new WaitForSeconds( 1 );
				
				if( downloadRequest.HasError ) {
					
					yield return StartCoroutine( Dialog.ShowDialog(downloadErrorDialog) );
					Dialog.ExitDialogMode();
					
					selectGameController.ifSceneLoaded = "false";
					yield break;
				}
				
				Dialog.ExitDialogMode();
			}
			
			selectGameController.ifSceneLoaded = "true";
		}

		/// <summary>
		/// Runs the same download flow as internalLoadGame, then starts the game scene. A refusal
		/// or a download failure ends the run without taking the good.
		/// </summary>
		private IEnumerator internalRunGame( Game game ) {
			
			var sceneName = game.sceneName;
			if( string.IsNullOrEmpty( sceneName ) ) {
				yield break;
			}
			
			if( !SceneLoader.SceneIsReady( sceneName ) ) {
				
				Dialog.EnterDialogMode();
				
				var ctx = new DialogContext();
				yield return StartCoroutine( Dialog.ShowDialog( downloadRequestDialog, ctx) );
				if( ctx.ModalResult != ModalResultEnum.Ok ) {
					
					Dialog.ExitDialogMode();
					yield break;
				}
				
				// Ожидаем загрузки сцен
				List<string> scenesToLoad = new List<string>();
				foreach( var g in _gameManager.GetAllGames() ) {
					if( !SceneLoader.SceneIsReady(g.sceneName) ) {
						scenesToLoad.Add(g.sceneName);
					}
				}

				var downloadingCtx = new DialogContext();
				StartCoroutine( Dialog.ShowDialog(downloadingDialog, downloadingCtx) );

				var downloadRequest = SceneLoader.DownloadScenes( scenesToLoad.ToArray() );
				while(!downloadRequest.IsDone) {
					yield return null;
				}

				yield return new WaitForSeconds( 1 );
				downloadingCtx.ModalResult = ModalResultEnum.Ok;
				yield return new WaitForSeconds( 1 );

				if( downloadRequest.HasError ) {
					
					yield return StartCoroutine( Dialog.ShowDialog(downloadErrorDialog) );
					Dialog.ExitDialogMode();
					
					yield break;
				}
				
				Dialog.ExitDialogMode();
			} 
			
			// Happened events and the gameplay context are set before the scene load starts, so
			// the game scene finds them ready.
			HappenedEvents.Global.Reset();
			
			Gameplay.Init( new GameplayContext(game, _currentDifficulty) );

			ILoadRequest request = SceneLoader.LoadScene( sceneName, AppSettings.current.loadingScene, game.title);
			while( !request.IsDone ) { yield return null; }
			
			// On a load failure the error dialog shows and the last screen is navigated to again.
			// The good is taken only after a successful load, one unit per run.
			if( request.HasError ) {

				yield return StartCoroutine( Dialog.ShowDialog(downloadErrorDialog) );
				Navigate( _lastNavInfo );
				yield break;
			}
			
			if( AppSettings.current.goodRequiredForPlayGame != null ) {
				StoreService.TakeItem(AppSettings.current.goodRequiredForPlayGame.itemId, 1);
			}
		}

		private void LoadExternalSettings() {
			// Fetches settings.json from the external app URL. A response that fails CheckResponse
			// leaves the current settings as they are. A good response is deserialised into
			// ExternalSettings.current, and its showEveryNthRequest is copied to the ad settings.
			var request = new JalbeBex.WebRequest(MGProjectBuildInfo.current.GetExternalAppUrl() + "settings.json");
			request.ExecuteAsync((response) => {
				if (!JalbeBex.WebRequest.CheckResponse(response)) {
					return;
				}

				IObjectSerializer serializer = new Object2JsonSerializer();
				serializer.PopulateObject(ExternalSettings.current, response.text);
				Adv.AdvSettings.current.showEveryNthRequest = ExternalSettings.current.showEveryNthRequest;
			});
		}

	}
}
