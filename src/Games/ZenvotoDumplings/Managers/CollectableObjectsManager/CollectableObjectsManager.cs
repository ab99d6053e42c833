/*
 * Does all its work only in Challenge_1x1; every hook returns early otherwise. Two timers
 * alternate: the show timer waits a random delay and then moves a mask aside, and the hide timer
 * later moves that mask back and rearms the show timer. The free-mask list tracks masks without an
 * object. When an object is destroyed, it gives back its mask, sid and cell, and if it was the
 * wanted one, the objects are refilled and a new one is wanted. Pause and resume freeze both
 * timers.
 */
using System.Collections.Generic;
using Games.ZenvotoDumplings.Core;
using Games.ZenvotoDumplings.GameEngine;
using Games.ZenvotoDumplings.Managers.CollectableObjectsManager.Controllers;
using Games.ZenvotoDumplings.Managers.GameManager.Settings;
using Games.ZenvotoDumplings.Types;
using Games.ZenvotoDumplings.UI;
using UnityEngine;

namespace Games.ZenvotoDumplings.Managers.CollectableObjectsManager
{
    using GameEngine = Games.ZenvotoDumplings.GameEngine.GameEngine;
    using GameManager = Games.ZenvotoDumplings.GameEngine.Managers.GameManager.GameManager;

    /// <summary>
    /// Drives the Challenge_1x1 mode: the level's number of objects wait behind masks, one of them
    /// is wanted and shown in the first cell, and now and then a mask moves aside for a while. The
    /// wanted object's mask glows as a hint. Once the wanted object has reached its cell, a new
    /// object takes its place behind a mask and another one is wanted.
    /// </summary>
    public class CollectableObjectsManager : ManagerBase
    {
        private PanelMasks panelMasks;
        private PanelCollectableObjects panelCollectableObjects;
        private PanelCollectableObjectsCells panelCollectableObjectsCells;
        /// <summary>
        /// Supplies the level settings and whether the game has started.
        /// </summary>
        private GameManager gameManager;

        /// <summary>
        /// Masks with no object behind them; objects take from this list and give back to it.
        /// </summary>
        private List<PanelMasks.MaskContainer> freeMasks;
        private List<CollectableObjectsController> collectableObjects;
        private CollectableObjectsController wantedObject;
        /// <summary>
        /// The glow shown in the first cell for the wanted object; it is destroyed when that object
        /// is destroyed.
        /// </summary>
        private Transform wantedObjectGlow;

        /// <summary>
        /// The mask currently moved aside; it is meaningful only while the hide timer is set.
        /// </summary>
        private PanelMasks.MaskContainer shownMask;
        private BRITETIX_Timer showMaskTimer;
        private BRITETIX_Timer hideMaskTimer;

        override protected void InitializeInherit(GameEngineToken token)
        {
            if (!IfChallenge())
            {
                return;
            }

            panelMasks = GameEngine.GetInstance().GetPanel<PanelMasks>();
            panelCollectableObjects = GameEngine.GetInstance().GetPanel<PanelCollectableObjects>();
            panelCollectableObjectsCells = GameEngine.GetInstance().GetPanel<PanelCollectableObjectsCells>();
            gameManager = GameEngine.GetInstance().GetManager<GameManager>();

            // A copy, so removing masks from it leaves the panel's own list untouched.
            freeMasks = new List<PanelMasks.MaskContainer>(panelMasks.GetMasksList());
            collectableObjects = new List<CollectableObjectsController>();
        }

        override protected void StartInherit(GameEngineToken token)
        {
            if (!IfChallenge())
            {
                return;
            }

            ChooseWantedObject();
            // The first mask shows after a random delay taken from the level's range.
            showMaskTimer = new BRITETIX_Timer().Wait(GetDelayBetweenShows());
        }

        override protected void UpdateInherit(GameEngineToken token)
        {
            // Mask timers are only checked once the game has started.
            if (!IfChallenge() || !gameManager.IfGameStarted())
            {
                return;
            }

            // At most one of the two timers is set at a time: each one clears itself when ready
            // and arms the other.
            if (hideMaskTimer != null && hideMaskTimer.IfReady())
            {
                hideMaskTimer = null;
                // MoveBack is called only if the mask is still aside.
                if (shownMask.IfMovedAside())
                {
                    shownMask.MoveBack();
                }
                // Releases the lock taken in ShowMask once the mask is back.
                panelMasks.UnlockMask(shownMask);
                showMaskTimer = new BRITETIX_Timer().Wait(GetDelayBetweenShows());
            }

            if (showMaskTimer != null && showMaskTimer.IfReady())
            {
                showMaskTimer = null;
                ShowMask();
            }
        }

        override protected void FixedUpdateInherit(GameEngineToken token)
        {

        }

        override protected void DestroyInherit(GameEngineToken token)
        {

        }

        public void PauseLifeTimer()
        {
            if (showMaskTimer != null)
            {
                showMaskTimer.Pause();
            }
            if (hideMaskTimer != null)
            {
                hideMaskTimer.Pause();
            }
        }

        public void ResumeLifeTimer()
        {
            if (showMaskTimer != null)
            {
                showMaskTimer.Resume();
            }
            if (hideMaskTimer != null)
            {
                hideMaskTimer.Resume();
            }
        }

        private bool IfChallenge()
        {
            return GameEngine.GetInstance().GetGameMode() == GameMode.Challenge_1x1;
        }

        /// <summary>
        /// Moves a mask aside that was not the last one shown, for the level's show time; the
        /// wanted object's mask glows meanwhile while it still covers the object.
        /// </summary>
        private void ShowMask()
        {
            PanelMasks.MaskContainer mask = panelMasks.GetRandomMask();
            // A mask matching the previous one is re-rolled among the others; for example, with 4
            // masks it picks uniformly among the other 3, while a single mask is simply reused.
            if (mask == panelMasks.GetPrevMaskContainer() && panelMasks.GetMasksList().Count > 1)
            {
                List<PanelMasks.MaskContainer> masks = new List<PanelMasks.MaskContainer>(panelMasks.GetMasksList());
                masks.Remove(mask);
                mask = masks[Random.Range(0, masks.Count)];
            }

            shownMask = mask;
            panelMasks.LockMask(mask);
            if (!mask.IfMovedAside())
            {
                mask.MoveAside();
            }
            GameSettings.LevelSettings levelSettings = gameManager.GetLevelSettings();
            // A float between the level's showTimeFrom and showTimeTo; for example, 1.5 to 3 can
            // give 2.2 s.
            hideMaskTimer = new BRITETIX_Timer().Wait(Random.Range(levelSettings.showTimeFrom, levelSettings.showTimeTo));

            // The hint glow appears only when the wanted object allows it.
            if (wantedObject != null && wantedObject.IfCanShowGlowHelper())
            {
                wantedObject.GetMask().GetMask().ShowGlowHelper();
            }
        }

        /// <summary>
        /// Fills free masks up to the level's number of objects, then picks the wanted one among
        /// them and shows it in the first cell.
        /// </summary>
        private void ChooseWantedObject()
        {
            int objectsCount = gameManager.GetLevelSettings().objectsCount;
            // Stops at the level's count, when free masks run out, or when the panel returns no
            // object; for example, objectsCount 5 with 3 free masks creates only 3 objects.
            while (collectableObjects.Count < objectsCount && freeMasks.Count > 0)
            {
                CollectableObjectsController collectableObject = panelCollectableObjects.CreateCollectableObject();
                if (collectableObject == null)
                {
                    break;
                }

                PanelMasks.MaskContainer mask = freeMasks[Random.Range(0, freeMasks.Count)];
                // Taken out of the free list, so two objects never share a mask.
                freeMasks.Remove(mask);
                collectableObject.SetMask(mask).PutBehindMask();
                // This handler unsubscribes itself when the event fires.
                collectableObject.OnDestroyEvent += ListenerCollectableObjectDestroyEvent;
                collectableObjects.Add(collectableObject);
            }

            // The wanted object is the panel's random pick, not drawn from this manager's list.
            wantedObject = panelCollectableObjects.GetRandomCollectableObjectsController();
            // The glow is built from the wanted object's sid and placed in the first cell.
            wantedObjectGlow = panelCollectableObjectsCells.CreateCollectableObjectGlow(wantedObject.GetSid(), panelCollectableObjectsCells.GetCell1Transform());
        }

        private float GetDelayBetweenShows()
        {
            GameSettings.LevelSettings levelSettings = gameManager.GetLevelSettings();
            return Random.Range(levelSettings.delayBetweenShowsFrom, levelSettings.delayBetweenShowsTo);
        }

        /// <summary>
        /// The wanted object has reached its cell: its sid, cell and mask are free again.
        /// </summary>
        private void ListenerCollectableObjectDestroyEvent(CollectableObjectsController script)
        {
            // Unsubscribes first, so this object can never trigger the handler twice.
            script.OnDestroyEvent -= ListenerCollectableObjectDestroyEvent;
            collectableObjects.Remove(script);
            // Back in the pool, so the next ChooseWantedObject can place an object behind it.
            freeMasks.Add(script.GetMask());
            panelCollectableObjects.UnlockCollectableObject(script.GetSid(), script);
            panelCollectableObjectsCells.ResetCell(script.GetSid());

            // A non-wanted object that leaves frees its mask, but it is not replaced until the
            // wanted object next arrives.
            if (script == wantedObject)
            {
                Object.Destroy(wantedObjectGlow.gameObject);
                // Refills the masks and picks a new wanted object; the mask timers carry on
                // unchanged.
                ChooseWantedObject();
            }
        }
    }
}
