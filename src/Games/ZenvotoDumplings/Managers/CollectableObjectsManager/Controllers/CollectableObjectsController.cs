/*
 * Controls a collectable object hidden behind a mask. Once the mask is aside, tapping the object
 * sends it to its cell in the collection panel for 50 points. If panelCollectableObjectsCells has
 * no cell for its sid, the object shakes and the fine panel is activated instead. A finished move
 * to the cell plays a sound and an animation and starts a one-second timer, after which
 * FixedUpdate destroys the object. SetMask and SetSid must be called before the first tap, because
 * the tap handler and MoveToCell read both without fallback.
 */
using Games.ZenvotoDumplings.GameEngine;
using Games.ZenvotoDumplings.GameEngine.Managers.DumplingsManager;
using Games.ZenvotoDumplings.GameEngine.Managers.GameManager;
using Games.ZenvotoDumplings.GameEngine.Managers.ZenvotoAnimationManager;
using Games.ZenvotoDumplings.GameEngine.Managers.MusicManager;
using Games.ZenvotoDumplings.Types;
using UnityEngine;
using UnityEngine.UI;
using Games.ZenvotoDumplings.Core;
using CYTEBEX;

namespace Games.ZenvotoDumplings.Managers.CollectableObjectsManager.Controllers
{
    using DumplingsManager = Games.ZenvotoDumplings.GameEngine.Managers.DumplingsManager.DumplingsManager;
    using GameManager = Games.ZenvotoDumplings.GameEngine.Managers.GameManager.GameManager;
    using ZenvotoAnimationManager = Games.ZenvotoDumplings.GameEngine.Managers.ZenvotoAnimationManager.ZenvotoAnimationManager;

    public class CollectableObjectsController : MonoBehaviour
    {
        #region Variables

        // Events
        public delegate void CollectableObjectsControllerEvents(CollectableObjectsController script);
        /// <summary>
        /// Raised at the start of Destroy, before the events are unhooked.
        /// </summary>
        public event CollectableObjectsControllerEvents OnDestroyEvent;

        // Private
        private UI.PanelCollectableObjectsCells panelCollectableObjectsCells;
        private UI.PanelDumplingsFull panelDumplingsFull;
        private UI.PanelFine panelFine;

        // Hash
        private Transform hashTransform;
        private GameObject hashGameObject;
        private MoveTo3D hashMoveTo3D;
        private RectTransform hashRectTransform;
        private ScaleChange hashScaleChange;
        private Animator hashAnimator;

        private GameManager gameManager;
        private MusicManager musicManager;
        private ZenvotoAnimationManager zenvotoAnimationManager;
        private DumplingsManager dumplingsManager;
        /// <summary>
        /// MoveToCell is set when the object starts flying to its cell and is never cleared. From
        /// then on it blocks further taps and the glow hint.
        /// </summary>
        private enum TaskType { None, MoveToCell };
        private TaskType taskType;

        private float moveToCellSpeed;

        private UI.PanelMasks.MaskContainer maskContainer;
        /// <summary>
        /// Null until the object arrives at its cell; FixedUpdate destroys the object once it runs
        /// out.
        /// </summary>
        private BRITETIX_Timer destroyTimer;

        /// <summary>
        /// Index of this object's cell in panelCollectableObjectsCells.
        /// </summary>
        private int sid;

        /// <summary>
        /// Started in Awake, so no glow hint is offered during the first 0.2 seconds of the
        /// object's life.
        /// </summary>
        private BRITETIX_Timer canShowGlowTimer;
        #endregion

        #region Common
        /// <summary>
        /// Resolves panels and managers from the GameEngine singleton and wires the button and
        /// movement events. The move speed is fixed here at 3.
        /// </summary>
        private void Awake()
        {
            moveToCellSpeed = 3f;
 
            panelCollectableObjectsCells = GameEngine.GameEngine.GetInstance().GetPanel<UI.PanelCollectableObjectsCells>();
            panelDumplingsFull = GameEngine.GameEngine.GetInstance().GetPanel<UI.PanelDumplingsFull>();
            panelFine = GameEngine.GameEngine.GetInstance().GetPanel<UI.PanelFine>();

            gameManager = GameEngine.GameEngine.GetInstance().GetManager<GameManager>();
            musicManager = GameEngine.GameEngine.GetInstance().GetManager<MusicManager>();
            zenvotoAnimationManager = GameEngine.GameEngine.GetInstance().GetManager<ZenvotoAnimationManager>();
            dumplingsManager = GameEngine.GameEngine.GetInstance().GetManager<DumplingsManager>();

            GetComponent<Button>().onClick.AddListener(ListenerClickEvent);
            GetMoveTo3D().OnMovingInterruption += ListenerMovingInterruption;
            GetMoveTo3D().OnMovingStart += ListenerMovingStart;
            GetMoveTo3D().OnMovingStop += ListenerMovingStop;

            canShowGlowTimer = new BRITETIX_Timer().Wait(0.2f);
        }

        void Start()
        {

        }

        void FixedUpdate()
        {
            if (Project.Gameplay.Paused || Project.Gameplay.Finished || !gameManager.IfGameStarted())
                return;

            if (destroyTimer != null && destroyTimer.IfReady())
            {
                // Cleared before Destroy so this branch cannot fire twice.
                destroyTimer = null;
                Destroy();
            }
        }

        /// <summary>
        /// True only when a mask is set, the mask is back in place and past its grace period, the
        /// object is not flying to its cell, and 0.2 seconds have passed since Awake.
        /// </summary>
        public bool IfCanShowGlowHelper()
        {
            if(maskContainer == null)
                return false;

            return !maskContainer.IfMovedAside() && taskType != TaskType.MoveToCell && canShowGlowTimer.IfReady();
        }

        public void Destroy()
        {
            if (OnDestroyEvent != null)
                OnDestroyEvent(this);

            GetMoveTo3D().OnMovingInterruption -= ListenerMovingInterruption;
            GetMoveTo3D().OnMovingStart -= ListenerMovingStart;
            GetMoveTo3D().OnMovingStop -= ListenerMovingStop;

            // Resolves to UnityEngine.Object.Destroy, which removes the whole game object.
            Destroy(GetGameObject());
        }
        #endregion
        public void PutBehindMask()
        {
            // Snaps the object to the mask's default local position so it sits behind the mask;
            // SetMask must have been called first.
            GetTransform().localPosition = maskContainer.GetDefaultPosition();
        }

        #region MoveToCell
        private void MoveToCell()
        {
            // Targets the cell's localPosition, applied after the tap handler reparented the
            // object to panelDumplingsFull.
            GetMoveTo3D().MoveToStart(panelCollectableObjectsCells.GetCell(sid).localPosition, moveToCellSpeed, true, false);
            taskType = TaskType.MoveToCell;
        }
        #endregion

        #region Listeners
        private void ListenerMovingInterruption(MoveTo3D script)
        {

        }

        private void ListenerMovingStart(MoveTo3D script)
        {

        }

        private void ListenerMovingStop(MoveTo3D script)
        {
            // Arrival is only acted on after MoveToCell; the object stays visible for one more
            // second before FixedUpdate removes it.
            if (taskType == TaskType.MoveToCell)
            {
                musicManager.AudioPlay(MusicType.CollectableObjectInGlowArea);
                zenvotoAnimationManager.PlayRandomFunnyAnimation(0.3f);

                destroyTimer = new BRITETIX_Timer().Wait(1);
            }
        }

        private void ListenerClickEvent()
        {
            if (Project.Gameplay.Paused || Project.Gameplay.Finished || !gameManager.IfGameStarted())
                return;

            // The mask's glow hint is hidden on any tap that gets this far, even one that is then
            // rejected.
            maskContainer.GetMask().HideGlowHelper();

            // Taps count only while the mask is aside or still inside its 0.5 second grace period
            // after moving back, and not once the object is on its way to its cell.
            if (maskContainer.IfMovedAside() && taskType != TaskType.MoveToCell)
            {
                // A null cell for sid means there is nowhere to put the object, so the tap is
                // penalised instead of scored.
                if (panelCollectableObjectsCells.GetCell(sid) != null)
                {
                    // The mask is sent back first, then the object is reparented, sent to its cell
                    // and 50 points are awarded.
                    maskContainer.MoveBack();
                    GetTransform().SetParent(panelDumplingsFull.GetTransform());
                    MoveToCell();
                    gameManager.AddPoints(50);
                }
                else
                {
                    GetAnimator().SetTrigger("ShakeAction");
                    panelFine.Activate();

                    zenvotoAnimationManager.PlayRandomSadAnimation(0.2f);
                }

                // Both outcomes count as a handled tap: the wrong-touch detector is deactivated
                // and the tap sound plays.
                dumplingsManager.DeactivateWrongTouchDetector();
                musicManager.AudioPlay(MusicType.CollectableObjectTap);
            }
        }
        #endregion

        #region SetGet
        /// <summary>
        /// Chainable. The tap handler and PutBehindMask need the mask, and IfCanShowGlowHelper
        /// needs it to return true.
        /// </summary>
        public CollectableObjectsController SetMask(UI.PanelMasks.MaskContainer value) { maskContainer = value; return this; }
        public UI.PanelMasks.MaskContainer GetMask() { return maskContainer; }

        public Transform GetTransform() { return (hashTransform != null) ? hashTransform : hashTransform = transform; }

        public GameObject GetGameObject() { return (hashGameObject != null) ? hashGameObject : hashGameObject = gameObject; }

        public MoveTo3D GetMoveTo3D()
        {
            if (hashMoveTo3D != null)
                return hashMoveTo3D;

            return (hashMoveTo3D = GetGameObject().GetComponent<MoveTo3D>()) != null ? hashMoveTo3D : hashMoveTo3D = GetGameObject().AddComponent<MoveTo3D>();
        }

        public ScaleChange GetScaleChange()
        {
            if (hashScaleChange != null)
                return hashScaleChange;

            return (hashScaleChange = GetGameObject().GetComponent<ScaleChange>()) != null ? hashScaleChange : hashScaleChange = GetGameObject().AddComponent<ScaleChange>();
        }

        public CollectableObjectsController SetSid(int value) { sid = value; return this; }
        public int GetSid() { return sid; }

        public RectTransform GetRectTransform()
        {
            // Looks up the child named MainModel instead of using this object's own RectTransform,
            // and caches the result.
            return (hashRectTransform != null) ? hashRectTransform : hashRectTransform =
              BRITETIX_Helper.FindChildByName(GetTransform(), "MainModel", 1).GetComponent<RectTransform>();
        }

        public Animator GetAnimator()
        {
            return (hashAnimator != null) ? hashAnimator : hashAnimator = GetComponent<Animator>();
        }
        #endregion
    }
}
