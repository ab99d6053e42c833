// The app shell's scenes and prefabs, as the project's scene files would hold them.
using Project;
using Project.Behaviours;
using Project.Buttons;
using Project.Controllers;
using Project.Core;
using Project.Dialogs;
using Project.Parental;
using Project.Views;
using UnityEngine;
using UnityEngine.Internal;
using static Host.Build;

namespace Host {

	/// <summary>
	/// Builds the app shell's prefabs at once and hands each scene's builder to Engine under the
	/// name the rest of the app navigates by.
	/// </summary>
	static class AppScenes {

		/// <summary>
		/// Prefabs are built right away, while the scene builders are only passed to Engine as
		/// delegates, so any scene may look up any prefab made here.
		/// </summary>
		public static void Register() {
			DialogPrefab("Dialogs/MessageDialog", ("OkButton", "OK", ModalResultEnum.Ok));
			DialogPrefab("Dialogs/ConfirmDialog", ("OkButton", "OK", ModalResultEnum.Ok), ("CancelButton", "CANCEL", ModalResultEnum.Cancel));
			// The progress dialog gets no buttons.
			DialogPrefab("Dialogs/ProgressDialog");
			DialogPrefab("Dialogs/BonusDialog", ("OkButton", "OK", ModalResultEnum.Ok));
			// This has to follow the BonusDialog line above, because it relies on that prefab
			// having a child named "Content"; without it Find returns null and the call throws.
			Resources.Load<GameObject>("Dialogs/BonusDialog").transform.Find("Content").gameObject.Add<Project.Bonuses.Views.BonusView>();
			Prefab("Dialogs/AchievementDialog", root => {
				var panel = root.Add<UIPanel>();
				// Sorting order 10 puts dialogs above the screen mask, which Screen sets to 5.
				panel.sortingOrder = 10;
				var content = Obj("Content", root);
				root.Add<DialogController>().content = content;
				var done = Obj("Completed", content, 0, 80);
				done.Add<UISprite>().spriteName = "medal";
				var picture = Obj("Picture", content, -200, 0);
				picture.Add<UITexture>();
				content.Add<AchievementView>()
					.Set("title", Label(content, "AchievementTitle", "", false, 0, 120))
					.Set("description", Label(content, "AchievementText", "", false, 0, 40))
					.Set("picture", picture)
					.Set("completedElements", new[] { done });
				// This OK button keeps DialogButton's default result, unlike the gate's cancel
				// button, which sets Cancel explicitly.
				Button(content, "OkButton", "OK", true, 0, -120).Add<DialogButton>();
				content.Add<Project.Social.Actions.PublishNewAchievement>();
				Button(content, "ShareAchievementButton", "SHARE", true, 200, -120).Add<Project.Social.Buttons.FacebookButton>();
			});
			Prefab("Parental/ParentalGate", root => {
				var panel = root.Add<UIPanel>();
				// The gate uses the dialogs' sorting order 10 but depth 20, so it stays above
				// other panels that share that order.
				panel.sortingOrder = 10;
				panel.depth = 20;
				var content = Obj("Content", root);
				root.Add<DialogController>().content = content;
				var view = content.Add<ParentalGateView>();
				view.question = Label(content, "Question", "", false, 0, 100);
				// The three answers sit at x = -200, 0 and 200 in the order of the array.
				view.answers = new[] { Button(content, "Answer1", "", false, -200), Button(content, "Answer2", "", false), Button(content, "Answer3", "", false, 200) };
				Button(content, "CancelButton", "CANCEL", true, 0, -120).Add<DialogButton>().Set("modalResult", ModalResultEnum.Cancel);
			});

			Prefab("Views/GameView", root => {
				// The 300×300 collider is what lets the view receive the taps and drags that
				// UICenterOnClick and UIDragScrollView react to.
				root.Add<BoxCollider>().size = new Vector3(300, 300, 1);
				root.Add<UICenterOnClick>();
				root.Add<UIDragScrollView>();
				var title = Label(root, "Title", "", false, 0, 120);
				var stars = Obj("Stars", root, 0, -100);
				var starObjects = new GameObject[5];
				var scoreLabels = new GameObject[5];
				// Star x positions are i * 40 - 80, so -80, -40, 0, 40 and 80, centred on the
				// Stars object; each score label sits 30 below its star.
				for( int i = 0; i < 5; i++ ) {
					starObjects[i] = Obj("Star" + (i + 1), stars, i * 40 - 80);
					starObjects[i].Add<UISprite>().spriteName = "star";
					scoreLabels[i] = Label(stars, "StarScore" + (i + 1), "", false, i * 40 - 80, -30);
				}
				stars.Add<StarsView>().Set("stars", starObjects).Set("scoreLabels", scoreLabels);
				var opened = Obj("Opened", root);
				opened.Add<UITexture>();
				// The range of 400 equals the cellWidth of the GameList grid that holds these
				// views.
				opened.Add<AutoScaleCentered>().Set("scaleTo", new Vector3(1.3f, 1.3f, 1)).Set("range", 400f).Set("offsetTo", 20f);
				var closed = Obj("Closed", root);
				closed.Add<UISprite>().spriteName = "lock";
				root.Add<GameView>()
					.Set("titleHolder", title)
					.Set("starsHolder", stars)
					.Set("requiredStarsHolder", Label(closed, "RequiredStars", "", false, 0, -40))
					.Set("closedView", closed)
					.Set("openedView", opened);
			});

			Prefab("Services/Analytics", root => {
				// Services marked this way outlive scene loads. Notifications, Social and
				// Leaderboard are built without the marker.
				root.Add<DontDestroyObjectOnLoad>();
				root.Add<Project.Analytics.NerdFlurryAnalyticsService>().Set("androidApiKey", "ANDROID_KEY").Set("iosApiKey", "IOS_KEY");
			});

			Prefab("Services/Shop", root => {
				root.Add<DontDestroyObjectOnLoad>();
				root.Add<Project.Shop.BillingGameShop>();
			});
			Prefab("Services/Notifications", root => root.Add<Project.Notifications.LocalNotificationService>());
			Prefab("Services/Push", root => {
				root.Add<DontDestroyObjectOnLoad>();
				root.Add<Project.Services.OnesignalService>();
				// A push bonus is paid in the candy good and shown with the PushBonus dialog.
				root.Add<Project.Services.OnesignalServiceListener>().Set("good", Asset<Good>("Goods/candy")).Set("dialog", Dialog("PushBonus"));
			});
			Prefab("Services/Ads", root => {
				root.Add<DontDestroyObjectOnLoad>();
				root.Add<Project.Adv.HeyzapAdsAdvService>().heyzapSdkKey = "HEYZAP_KEY";
			});
			Prefab("Services/Social", root => root.Add<Project.Social.SocialConnector>());
			Prefab("Services/Leaderboard", root => root.Add<Project.Services.ParseLeaderboardService>());
			Prefab("Services/Sync", root => {
				root.Add<DontDestroyObjectOnLoad>();
				root.Add<Project.Sync.PlayerProgressSync>();
			});
			Prefab("Views/ShopItem", root => {
				root.Add<BoxCollider>().size = new Vector3(200, 200, 1);
				root.Add<ShopItemView>()
					.Set("titleLabel", Label(root, "ItemTitle", "", false, 0, 60))
					.Set("priceLabel", Label(root, "Price", "", false, 0, -60));
			});

			Prefab("Views/Mask", root => {
				var panel = root.Add<UIPanel>();
				// Depth 4 sits just under the Info panel's depth 5, so the shade covers the screen
				// but not the panel it masks.
				panel.depth = 4;
				Obj("Shade", root).Add<UISprite>().spriteName = "shade";
			});
			Prefab("Avatars/Zenvoto/Zenvoto", root => {
				// This is the same skeleton asset the dumplings scene gives its mascot.
				Obj("Skeleton", root).Add<SkeletonAnimation>().skeletonDataAsset = Asset<SkeletonDataAsset>("Spine/Zenvoto");
				root.Add<Project.Avatars.SpineAvatarModel>();
			});

			// These names are what Nav, LoadSceneBehaviour, AppLoader and
			// LoadAdditionalScenesBehaviour refer to ("Start", "GameList", "Splash", "Social" and
			// so on). Renaming one means renaming those references too.
			Engine.RegisterScene("Boot", Boot);
			Engine.RegisterScene("Splash", Splash);
			Engine.RegisterScene("Start", Start);
			// Social is loaded alongside Start through its additional-scenes list, so it builds
			// only a root of its own and not a full Screen frame.
			Engine.RegisterScene("Social", () => Social(UIRoot("Social UI")));
			Engine.RegisterScene("Loading", Loading);
			Engine.RegisterScene("DailyBonus", DailyBonus);
			Engine.RegisterScene("GameList", GameList);
			// Both shop scenes share one builder. The flag only picks which scene controller is
			// added.
			Engine.RegisterScene("Shop", () => Shop(false));
			Engine.RegisterScene("MainInApp", () => Shop(true));
			Engine.RegisterScene("Results", Results);
		}

		/// <summary> Every screen's frame: the camera, the UI root, the dialog mask and the dialog-mode shade. </summary>
		static GameObject Screen( string title ) {
			Camera();
			var ui = UIRoot();
			Label(ui, "Title", title, true, 0, 300);
			var mask = Obj("Mask", ui);
			var maskPanel = mask.Add<UIPanel>();
			// Order 5 keeps the mask over the screen but under dialogs at 10. The mask starts
			// inactive and MaskPanelController turns it on and off.
			maskPanel.sortingOrder = 5;
			mask.SetActive(false);
			ui.Add<MaskPanelController>().Set("maskPanel", mask);
			var shade = Obj("DialogShade", ui);
			// The shade starts hidden, and DialogModeTargetSwitcher is what toggles it.
			shade.SetActive(false);
			ui.Add<DialogModeTargetSwitcher>().Set("target", shade);
			ui.Add<Project.Analytics.SceneAnalytics>();
			return ui;
		}

		/// <summary> The mascot of the menus: loaded into its place, it reacts to the player's taps, bonuses and purchases. </summary>
		static void Avatar( GameObject ui, float x, float y ) {
			var avatar = Obj("Avatar", ui, x, y);
			avatar.Add<BoxCollider>().size = new Vector3(200, 300, 1);
			// The loader and the controller get the same avatar name, which matches the prefab
			// registered under "Avatars/Zenvoto".
			avatar.Add<Project.Avatars.AvatarLoader>().Set("avatarName", "Zenvoto").Set("placeHolder", Obj("Place", avatar));
			avatar.Add<Project.Avatars.Zenvoto.ZenvotoAvatarController>().Set("avatarName", "Zenvoto");
		}

		/// <summary> The first scene: the app controller (kept for the app's life) and the loaders. </summary>
		static void Boot() {
			var app = Obj("App");
			app.Add<CYTEBEXAppController>()
				.Set("downloadRequestDialog", Dialog("DownloadRequest"))
				.Set("downloadingDialog", Dialog("Downloading"))
				.Set("downloadErrorDialog", Dialog("DownloadError"));
			app.Add<HWButtonsController>().Set("menuNavigation", Nav("Start"));
			app.Add<Project.Checkers.GameOpenChecker>()
				.Set("unlimitedGood", Asset<Good>("Goods/unlimited_candies"))
				.Set("allLevelsGood", Asset<Good>("Goods/all_games"))
				.Set("starsGood", Asset<Good>("Goods/star"));
			app.Add<Project.Adv.AdvController>();
			// This is the same candyRefill bonus asset that GameList uses for its refill timer and
			// its "full" check.
			app.Add<Project.Bonuses.Behaviours.BonusChecker>()
				.Set("bonus", Asset<Project.Bonuses.BonusInfo>("Bonuses/candyRefill"))
				.Set("notificationInfo", new Project.Notifications.LocalNotificationInfo { title = "NOTIFY_BONUS_TITLE", message = "NOTIFY_BONUS_TEXT" });
			// Only Splash is preloaded. Splash then moves on to Start by itself.
			Obj("AppLoader").Add<AppLoader>().Set("scenesToPreload", new[] { "Splash" });
			Obj("Localization").Add<LocalizationController>();
		}

		/// <summary> The logo, then the start screen. </summary>
		static void Splash() {
			var ui = Screen("GAME_NAME");
			// The one-second countdown matches the one-second delay of the loader below.
			Label(ui, "Countdown", "", false, 0, -200).Add<Project.Actions.Countdown>().Set("seconds", 1);
			Obj("Loader").Add<LoadSceneBehaviour>().Set("sceneName", "Start").Set("delay", 1f);
		}

		static void Start() {
			var ui = Screen("GAME_NAME");
			var subtitle = Obj("Subtitle", ui, 0, 240);
			subtitle.Add<UnityEngine.UI.Text>().text = "SUBTITLE";
			// The localizer points at its own object, the one holding the Text.
			subtitle.Add<TextUiLocalization>().Set("textField", subtitle);
			var start = Button(ui, "StartButton", "PLAY", true, 0, 0);
			start.Add<Project.Analytics.ButtonAnalytics>().Set("useScreenName", true).Set("logName", "Play");
			Obj("StartScene").Add<StartSceneController>()
				.Set("startButton", start)
				.Set("dailyBonusNavigation", Nav("DailyBonus"))
				.Set("nextNavigation", Nav("GameList"));
			var language = Button(ui, "LanguageButton", "", false, -300, -250);
			language.Add<LocalizationChangeButton>();
			// Both visual states are children of the language button itself.
			language.Add<SelectableElement>().Set("selectedState", Obj("Selected", language)).Set("unselectedState", Obj("Unselected", language));
			Button(ui, "ResetButton", "RESET_PROGRESS", true, 0, -250).Add<ResetProgressButton>().Set("dialog", Dialog("ResetProgress"));
			var shop = Button(ui, "ShopButton", "SHOP", true, 300, -250);
			shop.Add<ShopNavigationButton>().Set("navigateTo", Nav("Shop"));
			shop.Add<Project.Analytics.ClickAnalytics>().Set("useScreenName", true).Set("logName", "Shop");
			Obj("MoreScenes").Add<Project.Behaviours.LoadAdditionalScenesBehaviour>().Set("scenes", new[] { "Social" });
			Info(ui);
			Avatar(ui, -450, 0);
			Obj("History").Add<ClearNavHistoryBehaviour>();
			Obj("FirstRunBonus").Add<Project.Bonuses.Behaviours.GiveFirstRunBonusBehaviour>();
			// The first-run bonus asset is checked here against the FirstRunBonus dialog, right
			// after GiveFirstRunBonusBehaviour.
			Obj("BonusDialog").Add<Project.Bonuses.BonusMaximumReachedChecker>()
				.Set("bonus", Asset<Project.Bonuses.BonusInfo>("Bonuses/firstRun")).Set("dialog", Dialog("FirstRunBonus"));
		}

		/// <summary> A button that brings up the panel with the app's version over a mask; the button's label stays on top while
		/// it is open. </summary>
		static void Info( GameObject ui ) {
			var button = Button(ui, "InfoButton", "INFO", true, 500, 300);
			var info = Obj("Info", ui);
			// Depth 5 lies above the Views/Mask panel at depth 4.
			info.Add<UIPanel>().depth = 5;
			Label(info, "Version", "").Add<Project.HUD.ProjectVersionHUD>();
			Button(info, "CloseInfo", "CLOSE", true, 0, -100).Add<CloseControlButton>();
			info.Add<Project.Behaviours.MaskedBehaviour>().Set("maskPrefab", Asset<GameObject>("Views/Mask"));
			// This relies on Button creating a child named "Label". If it didn't, Find would
			// return null and the call would throw.
			info.Add<ChangeDepthOnED>().Set("tabObj", button.transform.Find("Label").gameObject);
			// The panel stays hidden until FocusToAction on the button brings it up.
			info.SetActive(false);
			button.Add<Project.Actions.FocusToAction>().Set("target", info);
		}

		/// <summary> Sign-in and out (behind the gate), its state, the player's name, inviting friends. </summary>
		static void Social( GameObject ui ) {
			var social = Obj("Social", ui, 500, 100);
			social.Add<Project.Social.Actions.LoginLogout>().Set("allowLogout", true);
			Button(social, "FacebookButton", "Facebook", false, 0, 60).Add<Project.Social.Buttons.FacebookButton>();
			Button(social, "TwitterButton", "Twitter", false, 0, -60).Add<Project.Social.Buttons.TwitterButton>();
			var connecting = Label(social, "Connecting", "CONNECTING", true, 0, 120);
			var connected = Label(social, "Connected", "CONNECTED", true, 0, 120);
			var disconnected = Label(social, "Disconnected", "DISCONNECTED", true, 0, 120);
			// Only "connecting" starts hidden. SocialElement switches the three state labels from
			// there.
			connecting.SetActive(false);
			social.Add<Project.Social.SocialElement>().Set("providerType", "Facebook")
				.Set("connectingUI", connecting).Set("connectedUI", connected).Set("disconnectedUI", disconnected);
			var signedIn = Label(social, "SignedIn", "SIGNED_IN", true, 0, 160);
			social.Add<Project.Social.SocialUI>().Set("providerType", "LoggedIn")
				.Set("connectedElements", new[] { signedIn }).Set("connectingElements", new GameObject[0]).Set("disconnectedElements", new GameObject[0]);
			var friends = Obj("Friends", ui, 500, -120);
			friends.Add<Project.Social.SocialRequired>();
			friends.Add<Project.Social.Actions.InviteFriends>();
			Button(friends, "InviteButton", "INVITE", true).Add<Project.Social.Buttons.FacebookButton>();
			Button(ui, "FacebookInvite", "INVITE_FB", true, 500, -200).Add<Project.Buttons.FacebookInviteButton>();
		}

		static void Loading() {
			var ui = Screen("LOADING");
			var title = Label(ui, "GameTitle", "", false, 0, 0);
			// Nothing holds a reference to this label. The tag is the only way to reach it.
			title.tag = Tags.loadingTitle;
		}

		static void DailyBonus() {
			var ui = Screen("DAILY_BONUS");
			var days = new DailyBonusItemView[5];
			for( int i = 0; i < 5; i++ ) {
				// Days sit at x = i * 200 - 400, so from -400 to 400 in steps of 200.
				var day = Obj("Day" + (i + 1), ui, i * 200 - 400, 50);
				days[i] = day.Add<DailyBonusItemView>().Set("dayNameLabel", Label(day, "DayName", ""));
			}
			Obj("DailyBonus", ui).Add<DailyBonusController>()
				.Set("days", days)
				.Set("takeButton", Button(ui, "TakeButton", "TAKE", true, 0, -250))
				.Set("nextNavigation", Nav("GameList"));
		}

		static void GameList() {
			var ui = Screen("CHOOSE_GAME");
			var list = Obj("GameList", ui);
			var container = Obj("Games", list);
			// A cell 400 wide around a GameView collider 300 wide leaves 100 between games.
			container.Add<UIGrid>().cellWidth = 400;
			container.Add<UICenterOnChild>();
			list.Add<GameListView>().Set("viewPrefab", Asset<GameObject>("Views/GameView")).Set("container", container);
			Obj("SelectGame").Add<SelectGameController>().Set("listView", list).Set("closedGameDialog", Dialog("ClosedGame"));
			var back = Button(ui, "BackButton", "BACK", true, -500, 300);
			back.Add<GoBackButton>();
			back.Add<Project.Adv.AdvRequestButton>();
			Button(ui, "DifficultyButton", "", false, 500, 300).Add<ChangeDifficultyButton>();
			var stars = Obj("StarsHUD", ui, 0, -300);
			stars.Add<UILabel>();
			stars.Add<Project.HUD.StarsHUD>().Set("item", Asset<Good>("Goods/star"));
			var rank = Obj("Rank", ui, -400, -300);
			var bar = Obj("RankBar", rank);
			bar.Add<UISprite>().spriteName = "rank_bar";
			bar.Add<SpriteFillProgressView>();
			var dial = Obj("RankDial", rank, 0, 40);
			dial.Add<UISprite>().spriteName = "rank_dial";
			// The dial swings half a turn, from 90° down to -90°.
			dial.Add<RotationProgressView>().Set("minAngle", 90f).Set("maxAngle", -90f);
			rank.Add<Project.Progresses.PlayerRankProgress>().Set("view", bar);
			CandyHUD(ui, 400, -300);
			var medal = Obj("MedalHUD", ui, 500, 200);
			var medals = new[] { Obj("Gold", medal), Obj("Silver", medal), Obj("Bronze", medal) };
			// Sprite names come from the object names: "Gold" becomes "gold_medal". Renaming an
			// object changes the sprite it looks up.
			foreach( var m in medals ) m.Add<UISprite>().spriteName = m.name.ToLowerInvariant() + "_medal";
			medal.Add<MedalView>().Set("medals", medals).Set("rankLabel", Label(medal, "PlayerRank", ""));
			medal.Add<Project.HUD.MedalHUD>().Set("view", medal);
			var refill = Obj("Refill", ui, 400, -340);
			refill.Add<Project.Bonuses.Views.TimedBonusView>()
				.Set("bonus", Asset<Project.Bonuses.BonusInfo>("Bonuses/candyRefill"))
				.Set("timeLabel", Label(refill, "NextCandy", ""));
			Obj("RefillFull", ui).Add<Project.Bonuses.BonusMaximumReachedChecker>()
				.Set("bonus", Asset<Project.Bonuses.BonusInfo>("Bonuses/candyRefill")).Set("dialog", Dialog("BonusFull"));
			Label(ui, "NoCandies", "NO_CANDIES", true, 0, -200).Add<GoodQuantityBehaviour>()
				.Set("good", Asset<Good>("Goods/candy")).Set("balance", 0).Set("inverse", true);
			// The dial gets a PlayerRankProgress of its own, so rank progress drives both the bar
			// and the dial.
			dial.Add<Project.Progresses.PlayerRankProgress>().Set("view", dial);
		}

		static void Results() {
			var ui = Screen("RESULTS");
			Avatar(ui, -450, 0);
			var score = Obj("Score", ui, 0, 150);
			Label(score, "ScoreLabel", "");
			score.Add<ScoreView>();
			var record = Label(ui, "NewRecord", "NEW_RECORD", true, 0, 100);
			var stars = Obj("Stars", ui, 0, 20);
			var starObjects = new GameObject[5];
			var scoreLabels = new GameObject[5];
			// Here the stars are spaced 60 apart: -120, -60, 0, 60, 120, with score labels 40
			// below each.
			for( int i = 0; i < 5; i++ ) {
				starObjects[i] = Obj("Star" + (i + 1), stars, i * 60 - 120);
				starObjects[i].Add<UISprite>().spriteName = "star";
				scoreLabels[i] = Label(stars, "StarScore" + (i + 1), "", false, i * 60 - 120, -40);
			}
			stars.Add<StarsView>().Set("stars", starObjects).Set("scoreLabels", scoreLabels);
			var medal = Obj("Medal", ui, 300, 150);
			var medals = new[] { Obj("Gold", medal), Obj("Silver", medal), Obj("Bronze", medal) };
			foreach( var m in medals ) m.Add<UISprite>().spriteName = m.name.ToLowerInvariant() + "_medal";
			medal.Add<MedalView>().Set("medals", medals).Set("rankLabel", Label(medal, "Rank", ""));
			Obj("ResultsView", ui).Add<GameResultsView>()
				.Set("scoreView", score).Set("newRecordLabel", record).Set("starsView", stars).Set("medalView", medal);
			Button(ui, "PlayAgainButton", "PLAY_AGAIN", true, -300, -250).Add<RunLastGameButton>();
			Button(ui, "RestartButton", "RESTART", true, -100, -250).Add<RestartGameButton>();
			var next = Button(ui, "NextGameButton", "NEXT_GAME", true, 100, -250);
			next.Add<RunNextGameButton>();
			var back = Button(ui, "BackButton", "BACK", true, 300, -250);
			back.Add<GoBackButton>();
			back.Add<Project.Adv.AdvRequestButton>();
			var share = Obj("ShareRank", ui, 500, 0);
			share.Add<Project.Social.Actions.PublishNewRankReached>();
			Button(share, "ShareRankButton", "SHARE_RANK", true).Add<Project.Social.Buttons.FacebookButton>();
			var beat = Obj("ShareBeat", ui, 500, -100);
			beat.Add<Project.Social.Actions.PublishBeatFriend>();
			Button(beat, "ShareBeatButton", "SHARE_BEAT", true).Add<Project.Social.Buttons.FacebookButton>();
			// The Next Game button is handed over along with the achievement dialog prefab.
			Obj("HappenedEvents", ui).Add<HappenedEventsController>()
				.Set("achievementDialog", Asset<GameObject>("Dialogs/AchievementDialog")).Set("nextGameButton", next);
		}

		/// <summary> The candies the player has ("999*" when unlimited). </summary>
		public static GameObject CandyHUD( GameObject parent, float x, float y ) {
			var hud = Obj("CandyHUD", parent, x, y);
			hud.Add<Project.HUD.ShopItemHUD>().Set("good", Asset<Good>("Goods/candy")).Set("label", Label(hud, "Candies", ""));
			hud.Add<Project.HUD.HUDEffectsBehaviour>().Set("effectScale", new Vector3(1.3f, 1.3f, 1));
			return hud;
		}

		/// <summary> A shop of goods in a centred row; tapping a good buys it. </summary>
		public static GameObject ShopList( GameObject parent, string name, string type ) {
			var shop = Obj(name, parent);
			var grid = Obj("Goods", shop);
			// A cell 250 wide around a ShopItem collider 200 wide leaves 50 between goods.
			grid.Add<UIGrid>().cellWidth = 250;
			grid.Add<UICenterOnChild>();
			shop.Add<ShopView>().Set("shopType", type).Set("shopItemViewPrefab", Asset<GameObject>("Views/ShopItem")).Set("grid", grid);
			return shop;
		}

		/// <summary> The shop from the start screen, or the main in-app shop the app sends the player to for candies. </summary>
		static void Shop( bool mainInApp ) {
			var ui = Screen("SHOP");
			Avatar(ui, -500, -150);
			ShopList(ui, "Shop", "Full");
			CandyHUD(ui, 400, 300);
			var stars = Obj("StarsHUD", ui, 200, 300);
			stars.Add<UILabel>();
			stars.Add<Project.HUD.StarsHUD>().Set("item", Asset<Good>("Goods/star"));
			Button(ui, "RestoreButton", "RESTORE", true, 0, -250).Add<RestorePurchasesButton>().Set("dialog", Dialog("RestorePurchases"));
			Button(ui, "BackButton", "BACK", true, -500, 300).Add<GoBackButton>();
			if( mainInApp ) Obj("MainInApp").Add<MainInAppSceneController>();
			else Obj("ShopScene").Add<ShopSceneController>().Set("afterPurchaseNavigation", Nav("GameList"));
		}
	}
}
