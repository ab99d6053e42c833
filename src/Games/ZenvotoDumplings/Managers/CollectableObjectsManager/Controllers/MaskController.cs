/*
 * Runs a tappable mask that, in Challenge_1x1 mode only, slides aside when tapped to uncover what
 * lies beneath and slides back after 2 seconds. It takes part in the Project.Gameplay loop:
 * GameStart resets all state through Destroy, and GameUpdate lazily resolves managers, subscribes
 * the tap handler and fires the move-back and glow-hide timers. IfMovedAside stays true for a 0.5
 * second grace period after MoveBack, so callers still see the mask as aside just after it
 * returns. GameStart must run before IfMovedAside or MoveBack, because isMovedAsideTimer is only
 * created in Destroy.
 */
using Games.ZenvotoDumplings.GameEngine;
using Games.ZenvotoDumplings.GameEngine.Managers.DumplingsManager;
using Games.ZenvotoDumplings.GameEngine.Managers.GameManager;
using Games.ZenvotoDumplings.GameEngine.Managers.MusicManager;
using Games.ZenvotoDumplings.Types;
using Games.ZenvotoDumplings.UI;
using UnityEngine;
using UnityEngine.UI;
using Games.ZenvotoDumplings.Core;

namespace Games.ZenvotoDumplings.Managers.CollectableObjectsManager.Controllers
{
    using DumplingsManager = Games.ZenvotoDumplings.GameEngine.Managers.DumplingsManager.DumplingsManager;
    using GameManager = Games.ZenvotoDumplings.GameEngine.Managers.GameManager.GameManager;

    public class MaskController : MonoBehaviour, Project.IGameplayElement
    {
        #region Variables
        // Hash
        private MoveTo3D hashMoveTo3D;

        // Private
        private Vector3 defaultPosition;
        /// <summary>
        /// Set from outside through SetSpeed and SetMoveDirection. Both stay zero until then, and a
        /// zero direction makes MoveAside target the current position.
        /// </summary>
        private float speed;
        private Vector3 moveDirection;

        /// <summary>
        /// True from MoveAside until MoveBack; while it is true, further taps on the mask are
        /// ignored.
        /// </summary>
        private bool isMovedAside;
        private BRITETIX_Timer moveBackTimer;
        private BRITETIX_Timer isMovedAsideTimer;

        private Button hashButton;
        private CanvasGroup hashCanvasGroup;
        private Image hashGlowImage;
        private Transform hashTransform;
        private GameObject hashGameObject;

        /// <summary>
        /// Seconds a shown glow hint lasts; Destroy resets it to 2.
        /// </summary>
        private float hideGlowDelay;

        private GameManager gameManager;
        private DumplingsManager dumplingsManager;
        private MusicManager musicManager;

        private BRITETIX_Timer hideGlowHelperTimer;

        private CYTEBEX.EffectController effectController;
        #endregion

        #region Common
        void OnEnable()
        {
            Project.Gameplay.AddElement (this);
        }

        private void OnDisable ()
        {
            Project.Gameplay.RemoveElement (this);
        }

        void Awake()
        {
            // Captured once; Destroy and MoveBack return the mask to this position.
            defaultPosition = transform.localPosition;
        }

        public void GameStart(Project.IGameplayContext context)
        {
            // Despite the name, Destroy only resets the mask to its starting state and keeps the
            // game object.
            Destroy();
        }
        
        public void GameUpdate(Project.IGameplayContext context)
        {
            // Outside Challenge_1x1 the mask never gets its tap handler and never runs its timers.
            if (GameEngine.GameEngine.GetInstance().GetGameMode() != GameMode.Challenge_1x1)
                return;

            // gameManager doubles as the wired-up flag. Destroy clears it and removes the
            // listener, so the first update after a reset subscribes again exactly once.
            if (gameManager == null)
            {
                gameManager = GameEngine.GameEngine.GetInstance().GetManager<GameManager>();
                dumplingsManager = GameEngine.GameEngine.GetInstance().GetManager<DumplingsManager>();
                musicManager = GameEngine.GameEngine.GetInstance().GetManager<MusicManager>();

                GetButton().onClick.AddListener(ListenerPointerClick);
            }
            
            if (!gameManager.IfGameStarted())
                return;

            // Timers only advance while the game has started; the moveBackTimer set in MoveAside
            // brings the mask back after 2 seconds.
            if (moveBackTimer != null && moveBackTimer.IfReady())
                MoveBack();

            if (hideGlowHelperTimer != null && hideGlowHelperTimer.IfReady())
                HideGlowHelper();
        }
        
        public void GameFinish(Project.IGameplayContext context)
        {

        }
        
        /// <summary>
        /// Resets position, flags, raycast blocking and glow, and drops the manager references. It
        /// also removes the MoveTo3D component, which GetMoveTo3D fetches or adds again on the next
        /// move.
        /// </summary>
        public void Destroy()
        {
            hideGlowDelay = 2;
            transform.localPosition = defaultPosition;

            // A fresh timer replaces any grace period still pending from an earlier round.
            isMovedAsideTimer = new BRITETIX_Timer();
            isMovedAside = false;

            
            GetButton().onClick.RemoveListener(ListenerPointerClick);

            GetCanvasGroup().blocksRaycasts = true;

            gameManager = null;
            dumplingsManager = null;
            musicManager = null;

            HideGlowHelper();

            GetGlowImage().gameObject.SetActive(false);

            if (hashMoveTo3D != null)
            {
                Destroy(hashMoveTo3D);
                hashMoveTo3D = null;
            }
        }
        #endregion

        /// <summary>
        /// Needs musicManager, so it works only after GameUpdate has resolved the managers. The
        /// hint is hidden automatically after hideGlowDelay seconds.
        /// </summary>
        public void ShowGlowHelper()
        {
            effectController = CYTEBEX.HelperEffects.GetEffect(CYTEBEX.HelperEffects.EffectType.GOLDEN_GLOW, GetTransform(), Vector3.zero, 300f).SetLayer("CanvasUI1");
            musicManager.AudioPlay(MusicType.MaskShowGlowHelper);
            hideGlowHelperTimer = new BRITETIX_Timer().Wait(hideGlowDelay);
        }

        public void HideGlowHelper()
        {
            // Clearing the timer first keeps GameUpdate from calling this again; with no effect
            // shown, this is all the method does.
            hideGlowHelperTimer = null;

            if (effectController != null)
            {
                effectController.Destroy();
                effectController = null;
            }
        }

        public Vector3 GetDefaultPosition()
        {
            return defaultPosition;
        }

        public void MoveAside()
        {
            // Scheduling the return first means the mask comes back about 2 seconds later through
            // GameUpdate.
            moveBackTimer = new BRITETIX_Timer().Wait(2);

            isMovedAside = true;
            // With raycasts off, taps pass through the mask to whatever lies under it while it is
            // aside.
            GetCanvasGroup().blocksRaycasts = false;

            // The offset is moveDirection times 100 local units. For example, (1,0,0) slides the
            // mask 100 units to the right.
            GetMoveTo3D().MoveToStart(transform.localPosition + moveDirection * 100, speed, true, false);

            musicManager.AudioPlay(MusicType.MaskMoveAside);

        }

        public void SetMoveDirection(Vector3 value)
        {
            moveDirection = value;
        }

        public void SetSpeed (float value)
        {
            speed = value;
        }

        public void MoveBack()
        {
            moveBackTimer = null;

            isMovedAside = false;

            // Example: MoveBack at 10.0 s leaves IfMovedAside true until 10.5 s, because this wait
            // keeps running even though isMovedAside is now false.
            isMovedAsideTimer.Wait(0.5f);

            GetCanvasGroup().blocksRaycasts = true;
            GetMoveTo3D().MoveToStart(defaultPosition, speed, true, false);
        }

        #region Listeners
        private void ListenerPointerClick()
        {
            if (GameEngine.GameEngine.GetInstance().GetGameMode() != GameMode.Challenge_1x1)
                return;

            // Only isMovedAside is checked here, so the mask can be tapped aside again during its
            // grace period.
            if (isMovedAside|| !gameManager.IfGameStarted())
                return;

            dumplingsManager.CheckDumplingClick();

            dumplingsManager.DeactivateWrongTouchDetector();

            MoveAside();
        }
        #endregion

        #region SetGet
        public Button GetButton()
        {
            return (hashButton != null) ? hashButton : hashButton = GetComponent<Button>();
        }

        public CanvasGroup GetCanvasGroup()
        {
            return (hashCanvasGroup != null) ? hashCanvasGroup : hashCanvasGroup = GetComponent<CanvasGroup>();
        }

        public bool IfMovedAside ()
        {
            return isMovedAside || !isMovedAsideTimer.IfReady();
        }

        public MoveTo3D GetMoveTo3D()
        {
            if (hashMoveTo3D != null)
                return hashMoveTo3D;

            return (hashMoveTo3D = GetComponent<MoveTo3D>()) != null ? hashMoveTo3D : hashMoveTo3D = gameObject.AddComponent<MoveTo3D>();
        }

        public Image GetGlowImage()
        {
            // Finds the child named Glow and caches its Image; Destroy deactivates that object.
            return (hashGlowImage != null) ? hashGlowImage : hashGlowImage = BRITETIX_Helper.FindChildByName(GetTransform(), "Glow", 1).GetComponent<Image>();
        }
        
        public Transform GetTransform()
        {
            return (hashTransform != null) ? hashTransform : hashTransform = transform;
        }

        public GameObject GetGameObject()
        {
            return (hashGameObject != null) ? hashGameObject : hashGameObject = gameObject;
        }
        #endregion
    }
}
