/*
 * Builds a fixed list of managers in Awake and publishes itself as a static instance, so that
 * managers, panels and controllers can find each other through GetInstance and the typed lookups.
 * Start initializes everything in layers: settings first, then canvases, then panels, then every
 * manager. Only after all of that does it start the managers, listen for game events and run the
 * round. Each frame ticks the managers and stops the game once the round's time is over. OnDestroy
 * tears things down in reverse layer order: managers, then panels, then canvases.
 */
using System.Collections.Generic;
using System.Linq;
using Games.ZenvotoDumplings.GameEngine.Managers.DumplingsManager;
using Games.ZenvotoDumplings.GameEngine.Managers.MusicManager;
using Games.ZenvotoDumplings.GameEngine.Managers.TimerManager;
using Games.ZenvotoDumplings.GameEngine.Managers.TutorialManager;
using Games.ZenvotoDumplings.GameEngine.Managers.ZenvotoAnimationManager;
using Games.ZenvotoDumplings.Managers.CollectableObjectsManager;
using Games.ZenvotoDumplings.Managers.Settings;
using Games.ZenvotoDumplings.Types;
using Games.ZenvotoDumplings.UI;
using Project;
using Project.Events;
using UnityEngine;

namespace Games.ZenvotoDumplings.GameEngine
{
    using GameManager = Managers.GameManager.GameManager;

    /// <summary>
    /// Drives the scene: sets up the settings, canvases, panels and managers, starts the managers
    /// and the app's round, ticks the managers every frame, and ends the game when the round's
    /// time is over. The app's pause and resume pause and resume the game.
    /// </summary>
    public class GameEngine : MonoBehaviour, IEventListener<GameEvent>
    {
        /// <summary>
        /// Set in Awake, so it already exists when Start runs the managers' Initialize, which reads
        /// it; OnDestroy clears it only while it still points to this engine.
        /// </summary>
        private static GameEngine instance;

        /// <summary>
        /// Managers read this to choose their mode: TimerManager spawns nothing in DumplingsGame,
        /// and CollectableObjectsManager works only in Challenge_1x1.
        /// </summary>
        [SerializeField] private GameMode gameMode;
        [SerializeField] private SettingsBase[] settings;
        [SerializeField] private CanvasBase[] canvases;
        [SerializeField] private PanelBase[] panels;
        [SerializeField] private SkeletonAnimation zenvotoSkeletonAnimation;

        public Camera mainCanvasCamera;
        public CanvasInterface canvasInterface;

        /// <summary>
        /// The one token handed to every lifecycle call; its constructor is internal, so outside
        /// code cannot make one.
        /// </summary>
        private GameEngineToken token;
        private List<ManagerBase> managers;
        private GameManager gameManager;

        public static GameEngine GetInstance()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
            token = new GameEngineToken();
            // Kept in a field as well as in the list because Update and HandleEvent call it
            // directly.
            gameManager = new GameManager();
            // GameManager starts last: its start pauses every other manager.
            managers = new List<ManagerBase>
            {
                new MusicManager(),
                new TutorialManager(),
                new DumplingsManager(),
                new CollectableObjectsManager(),
                new TimerManager(),
                new ZenvotoAnimationManager(),
                gameManager
            };
        }

        void Start()
        {
            // A scene started on its own plays a test round.
            if (Gameplay.Context == null)
                Gameplay.Init(new Project.Examples.TestContext());

            // Settings, canvases and panels are ready before any manager initializes, so a
            // manager's Initialize can already look up panels, as TimerManager and TutorialManager
            // do.
            foreach (SettingsBase setting in settings)
                setting.Initialize(token);
            foreach (CanvasBase canvas in canvases)
                canvas.Initialize(token);
            foreach (PanelBase panel in panels)
                panel.Initialize(token);
            foreach (ManagerBase manager in managers)
                manager.Initialize(token);
            // Managers start only after all of them are initialized, so a Start can rely on other
            // managers, as CollectableObjectsManager does when it reads level settings from
            // GameManager.
            foreach (ManagerBase manager in managers)
                manager.Start(token);

            Notification<GameEvent>.AddListener(this);
            Gameplay.Run();
        }

        void Update()
        {
            // Ticked in list order; ManagerBase skips the hooks of a deactivated manager.
            foreach (ManagerBase manager in managers)
                manager.Update(token);

            // The IfGameStopped test keeps a game that is already stopped from being stopped and
            // finished again.
            if (Gameplay.IsPlaying && Gameplay.Context.Time.IsOver && !gameManager.IfGameStopped())
            {
                gameManager.StopGame();
                Gameplay.Finish();
            }
        }

        void FixedUpdate()
        {
            foreach (ManagerBase manager in managers)
                manager.FixedUpdate(token);
        }

        void OnDestroy()
        {
            // Unsubscribing comes first, so no event reaches a manager while it is being
            // destroyed.
            Notification<GameEvent>.RemoveListener(this);
            foreach (ManagerBase manager in managers)
                manager.Destroy(token);
            foreach (PanelBase panel in panels)
                panel.Destroy(token);
            foreach (CanvasBase canvas in canvases)
                canvas.Destroy(token);
            // Checked so that a newer engine which has already replaced the instance is not
            // cleared.
            if (instance == this)
                instance = null;
        }

        public void HandleEvent(GameEvent e)
        {
            // Once the game is stopped, pause, resume and finish events are ignored.
            if (gameManager.IfGameStopped())
                return;

            if (e.Special == GameEvent.PAUSED)
                gameManager.PauseGame();
            else if (e.Special == GameEvent.RESUME)
                gameManager.ResumeGame();
            else if (e.Special == GameEvent.FINISHED)
                gameManager.StopGame();
        }

        public T GetManager<T>() where T : ManagerBase
        {
            // Returns null when no manager of that type is in the list; otherwise it returns the
            // first match in list order.
            return managers.OfType<T>().FirstOrDefault();
        }

        public T GetSettings<T>() where T : SettingsBase
        {
            // Returns null when no setting of that type is assigned; if the inspector holds
            // several, the first one wins.
            return settings.OfType<T>().FirstOrDefault();
        }

        public T GetPanel<T>() where T : PanelBase
        {
            // Returns null when the panel is missing, which TimerManager and TutorialManager check
            // for.
            return panels.OfType<T>().FirstOrDefault();
        }

        public GameMode GetGameMode()
        {
            return gameMode;
        }

        public SkeletonAnimation GetZenvotoSkeletonAnimation()
        {
            return zenvotoSkeletonAnimation;
        }
    }
}
