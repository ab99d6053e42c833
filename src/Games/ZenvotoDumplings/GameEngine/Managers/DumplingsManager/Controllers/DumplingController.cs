/*
 * Drives one tappable dumpling on the UI. It slides in with Show, waits out its life timer, and
 * then either slides away to its hide position or, when tapped, flies into the pan and scores.
 * Movement goes through a MoveTo3D component, and its stop event together with the current
 * TaskType decides when the object is destroyed. SetLifeTimer must be called before the dumpling
 * reacts at all, because taps and expiry are both ignored while lifeTimer is null. Timer dumplings
 * add game time instead of points, and golden ones score more and trigger extra reactions.
 */
using Games.ZenvotoDumplings.Core;
using Games.ZenvotoDumplings.GameEngine;
using Games.ZenvotoDumplings.GameEngine.Managers.DumplingsManager;
using Games.ZenvotoDumplings.GameEngine.Managers.GameManager;
using Games.ZenvotoDumplings.GameEngine.Managers.ZenvotoAnimationManager;
using Games.ZenvotoDumplings.GameEngine.Managers.MusicManager;
using Games.ZenvotoDumplings.Managers.CollectableObjectsManager;
using Games.ZenvotoDumplings.Types;
using Games.ZenvotoDumplings.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Games.ZenvotoDumplings.GameEngine.Managers.DumplingsManager.Controllers
{
    public class DumplingController : MonoBehaviour
    {
        #region Variables
        // Events
        public delegate void DumplingControllerEvents (DumplingController script);
        /// <summary>
        /// Raised at the start of Destroy, so it fires on every removal path: expiry, arrival in
        /// the pan, or a timer tap.
        /// </summary>
        public event DumplingControllerEvents OnDestroyEvent;
        /// <summary>
        /// Raised only on a normal or golden tap, after points are added; timer dumplings never
        /// raise it.
        /// </summary>
        public event DumplingControllerEvents OnCollectEvent;

        // Hash
        private Transform hashTransform;
        private GameObject hashGameObject;
        private MoveTo3D hashMoveTo3D;
        private RectTransform hashRectTransform;
        private ScaleChange hashScaleChange;

        // Private
        private BRITETIX_Timer lifeTimer;

        private float lifeTime;

        /// <summary>
        /// Current movement goal. ListenerMovingStop reads it to decide whether a finished move
        /// ends the dumpling's life; a finished Show leaves the dumpling alive.
        /// </summary>
        private enum TaskType { None, Show, Hide, MoveToPan};
        private TaskType taskType;

        /// <summary>
        /// Defaults that apply unless the matching Set*Speed method is called before the move
        /// starts.
        /// </summary>
        private float showSpeed = 0.3f;
        private float hideSpeed = 0.3f;
        private float moveToPanSpeed = 3f;

        private PanelDumplingsFull panelDumplingsFull;
        private PanelPan panelPan;

        private GameManager.GameManager gameManager;
        private MusicManager.MusicManager musicManager;
        private DumplingsManager dumplingsManager;
        private ZenvotoAnimationManager.ZenvotoAnimationManager zenvotoAnimationManager;

        /// <summary>
        /// Target for Hide; it stays Vector3.zero unless SetHidePosition is called.
        /// </summary>
        private Vector3 hidePosition;

        private bool isGolden = false;
        private bool isTimer = false;

        private bool isCollected;
        #endregion

        #region Common
        /// <summary>
        /// Subscribes to the movement events and caches panels and managers from the GameEngine
        /// singleton, so they must already be registered when the dumpling is created. GetMoveTo3D
        /// adds a MoveTo3D if the object has none.
        /// </summary>
        void Awake ()
        {
            GetMoveTo3D ().OnMovingInterruption += ListenerMovingInterruption;
            GetMoveTo3D ().OnMovingStart += ListenerMovingStart;
            GetMoveTo3D ().OnMovingStop += ListenerMovingStop;

            panelDumplingsFull = GameEngine.GetInstance ().GetPanel<PanelDumplingsFull> ();
            panelPan = GameEngine.GetInstance ().GetPanel<PanelPan> ();
            gameManager = GameEngine.GetInstance ().GetManager<GameManager.GameManager> ();
            musicManager = GameEngine.GetInstance ().GetManager<MusicManager.MusicManager> ();
            dumplingsManager = GameEngine.GetInstance ().GetManager<DumplingsManager> ();
            zenvotoAnimationManager = GameEngine.GetInstance().GetManager<ZenvotoAnimationManager.ZenvotoAnimationManager> ();

            GetComponent<Button> ().onClick.AddListener (ListenerClickEvent);
        }

        void Start ()
        {
            // Setup starting behaviour
            if (IfTimer())
                CYTEBEX.HelperEffects.GetEffect(CYTEBEX.HelperEffects.EffectType.CLOCK_GLOW, GetTransform(), Vector3.zero, 200f).SetLayer("CanvasUI1");

            // Start runs after the creation frame, so SetGolden and ActivateTimerBehaviour calls
            // made right after instantiation are already visible here.
            if (IfGolden ())
                CYTEBEX.HelperEffects.GetEffect(CYTEBEX.HelperEffects.EffectType.GOLDEN_GLOW, GetTransform(), Vector3.zero, 200f).SetLayer("CanvasUI1");
        }

        void FixedUpdate ()
        {
            // No expiry while the game is paused, finished or not yet started.
            if (Project.Gameplay.Paused || Project.Gameplay.Finished || !gameManager.IfGameStarted ())
                return;
            
            // The Hide check keeps Hide from being restarted on every step while the dumpling is
            // already leaving. MoveToPan clears lifeTimer, so a collected dumpling never expires
            // here.
            if (taskType != TaskType.Hide && lifeTimer != null && lifeTimer.IfReady ())
            {
                if (IfGolden() || IfTimer())
                    zenvotoAnimationManager.PlayRandomSadAnimation(0.2f);

                Hide();
            }   
        }

        /// <summary>
        /// This parameterless overload is the controller's own removal path; the call with an
        /// argument below resolves to UnityEngine.Object.Destroy and removes the whole game object.
        /// </summary>
        public void Destroy ()
        {
            if (OnDestroyEvent != null)
                OnDestroyEvent (this);

            GetMoveTo3D ().OnMovingInterruption -= ListenerMovingInterruption;
            GetMoveTo3D ().OnMovingStart -= ListenerMovingStart;
            GetMoveTo3D ().OnMovingStop -= ListenerMovingStop;

            Destroy (GetGameObject ());
        }
        #endregion

        #region Transformations
        public void Hide ()
        {
            taskType = TaskType.Hide;
            // Slides back to hidePosition; ListenerMovingStop destroys the dumpling on arrival.
            GetMoveTo3D ().MoveToStart (hidePosition, hideSpeed, true, false);
        }

        public void Show (Vector3 position)
        {
            taskType = TaskType.Show;
            GetMoveTo3D ().MoveToStart (position, showSpeed, true, false);
        }

        private void MoveToPan()
        {
            // Clearing lifeTimer first stops expiry in FixedUpdate and makes later taps return
            // early in ListenerClickEvent.
            lifeTimer = null;

            // Targets the pan's world position, read at the moment of the tap.
            GetMoveTo3D().MoveToStart(panelPan.GetPan().position, moveToPanSpeed, false, false);
            taskType = TaskType.MoveToPan;
        }
        #endregion

        #region Getters
        private bool IfGolden()
        {
            return isGolden;
        }

        public bool IfTimer ()
        {
            return isTimer;
        }

        public bool IfCollected ()
        {
            return isCollected;
        }
        #endregion

        #region Pause
        public void PauseLifeTimer ()
        {
            if (lifeTimer != null)
                lifeTimer.Pause ();
        }

        public void ResumeLifeTimer ()
        {
            if (lifeTimer != null)
                lifeTimer.Resume ();
        }
        #endregion

        #region Artificial Activation
        public void ActivateClickEvent ()
        {
            ListenerClickEvent ();
        }
        #endregion

        #region Listeners
        private void ListenerMovingInterruption (MoveTo3D script)
        {

        }

        private void ListenerMovingStart (MoveTo3D script)
        {

        }

        private void ListenerMovingStop (MoveTo3D script)
        {
            // Only the two exit moves destroy the dumpling; only the pan arrival adds a sound and
            // effect.
            if (taskType == TaskType.Hide || taskType == TaskType.MoveToPan)
            {
                if (taskType == TaskType.MoveToPan)
                {
                    musicManager.AudioPlay(MusicType.DumplingFallsIntoThePan);

                    // The effect is placed under the dumpling's parent at its local position, so
                    // it outlives the dumpling, which is destroyed right after.
                    CYTEBEX.HelperEffects.GetEffect(CYTEBEX.HelperEffects.EffectType.BULK_PELMEN, GetTransform().parent, GetTransform().localPosition, 150f).SetLayer("UI").SetOrderInLayer(4).Destroy(2f);
                }

                Destroy ();
            }
        }

        private void ListenerClickEvent ()
        {
            // Ignored before SetLifeTimer, while the life timer is paused, and once the dumpling
            // is heading to the pan, so one dumpling cannot score twice.
            if (lifeTimer == null || lifeTimer.IfPaused () || taskType == TaskType.MoveToPan)
                return ;

            dumplingsManager.DeactivateWrongTouchDetector();

            zenvotoAnimationManager.ResetIdleAnimationTimer();

            if(isTimer || IfGolden())
                zenvotoAnimationManager.PlayRandomFunnyAnimation(0.2f);

            // Timer dumplings end here: 5 is added to the game time, and the dumpling is destroyed
            // at once with no points, no flight to the pan and no collect event.
            if (isTimer) // Timer.
            {
                CYTEBEX.HelperEffects.GetEffect(CYTEBEX.HelperEffects.EffectType.TAP_CLOCK, GetTransform().parent, GetTransform().localPosition, 115f).SetLayer("UI").SetOrderInLayer(4).Destroy(2f);

                gameManager.AddTime(5);

                musicManager.AudioPlay(MusicType.TimerTap);

                Destroy();
                return;
            }
            else if (IfGolden())
            {
                CYTEBEX.HelperEffects.GetEffect(CYTEBEX.HelperEffects.EffectType.TAP_GOLDEN, GetTransform().parent, GetTransform().localPosition, 115f).SetLayer("UI").SetOrderInLayer(4).Destroy(2f);
            }

            GetTransform ().SetParent (panelDumplingsFull.GetTransform ());
            // The dumpling is reparented to the full-dumplings panel before the flight starts.
            // After that a tap sound plays and points are added: 50 for golden, 10 otherwise.
            MoveToPan ();

            // Music.
            musicManager.AudioPlay(IfGolden() ? MusicType.GoldenDumplingTap : MusicType.DumplingTap);

            // Points.
            gameManager.AddPoints (IfGolden() ? 50 : 10);

            // Collectable object.
            isCollected = true;
            // isCollected is set before the event, so handlers already see IfCollected() as true.
            if (OnCollectEvent != null)
                OnCollectEvent(this);
        }
        #endregion

        #region SetGetActivate
        public void ActivateTimerBehaviour ()
        {
            isTimer = true;
        }

        /// <summary>
        /// Creates a fresh timer that is already waiting; calling this again restarts the
        /// countdown.
        /// </summary>
        public DumplingController SetLifeTimer (float value)
        {
            lifeTime = value;
            lifeTimer = new BRITETIX_Timer ().Wait (lifeTime);
            return this;
        }

        public DumplingController SetHidePosition (Vector3 value)
        {
            hidePosition = value;
            return this;
        }

        public DumplingController SetGolden (bool value)
        {
            isGolden = value;
            return this;
        }

        public DumplingController SetShowSpeed (float value)
        {
            showSpeed = value;
            return this;
        }

        public DumplingController SetHideSpeed (float value)
        {
            hideSpeed = value;
            return this;
        }

        public DumplingController SetMoveToPanSpeed (float value)
        {
            moveToPanSpeed = value;
            return this;
        }

        public Transform GetTransform ()
        {
            // Caches transform on first use and returns the cached reference afterwards.
            return (hashTransform != null) ? hashTransform : hashTransform = transform;
        }

        public GameObject GetGameObject ()
        {
            return (hashGameObject != null) ? hashGameObject : hashGameObject = gameObject;
        }

        public MoveTo3D GetMoveTo3D ()
        {
            if (hashMoveTo3D != null)
                return hashMoveTo3D;

            // Returns the existing MoveTo3D or adds one, and caches either result.
            return (hashMoveTo3D = GetGameObject ().GetComponent<MoveTo3D> ()) != null ? hashMoveTo3D : hashMoveTo3D = GetGameObject ().AddComponent<MoveTo3D> ();
        }

        public ScaleChange GetScaleChange ()
        {
            if (hashScaleChange != null)
                return hashScaleChange;

            return (hashScaleChange = GetGameObject ().GetComponent<ScaleChange> ()) != null ? hashScaleChange : hashScaleChange = GetGameObject ().AddComponent<ScaleChange> ();
        }

        public RectTransform GetRectTransform ()
        {
            return (hashRectTransform != null) ? hashRectTransform : hashRectTransform = GetComponent<RectTransform> ();
        }
        #endregion
    }
}
