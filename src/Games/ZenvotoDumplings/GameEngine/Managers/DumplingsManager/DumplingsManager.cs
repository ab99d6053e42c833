/*
 * Spawns dumplings through PanelDumplings on timers, tracks each live DumplingController, and
 * gives new ones a life time and speeds that grow harsher as play goes on. In the dumplings game
 * mode one creation timer drives normal, golden and objects dumplings; in other modes only an
 * objects dumpling is made, every 12 seconds. Each controller's collect and destroy events feed
 * back into the creation timer and the collected counter. Touch input runs a small state machine
 * that plays an empty-space tap sound unless DeactivateWrongTouchDetector is called first. Pause
 * and resume are passed on to every timer and live dumpling.
 */
using Games.ZenvotoDumplings.Core;
using Games.ZenvotoDumplings.GameEngine.Managers.DumplingsManager.Controllers;
using Games.ZenvotoDumplings.GameEngine.Managers.MusicManager;
using Games.ZenvotoDumplings.Types;
using Games.ZenvotoDumplings.UI;
using System.Collections.Generic;
using UnityEngine;
using static Games.ZenvotoDumplings.GameEngine.Managers.DumplingsManager.Controllers.DumplingController;

namespace Games.ZenvotoDumplings.GameEngine.Managers.DumplingsManager
{
    public class DumplingsManager : ManagerBase
    {
        private float createDumplingDelay = 2f;
        /// <summary>
        /// Seconds between objects dumplings outside the dumplings game mode; the timer is re-armed
        /// with this value each time one is created.
        /// </summary>
        private float createDumplingForObjectsGameDelay = 12f;
        private int createDumplingsIncrementer = 1;

        private PanelDumplings panelDumplings;
        private MusicManager.MusicManager musicManager;
        private BRITETIX_Timer createDumplingTimer;
        private BRITETIX_Timer createDumplingForObjectsGameTimer;

        /// <summary>
        /// Live dumplings, added when created and removed by their destroy event; click tests,
        /// pause and resume walk this list.
        /// </summary>
        List<DumplingController> dumplingControllers;

        /// <summary>
        /// These values are handed to each new dumpling when it is created, so the difficulty ramp
        /// only affects dumplings made after a step and not those already on screen.
        /// </summary>
        private float dumplingControllerLifeTime;
        private float dumplingShowSpeed;
        private float dumplingHideSpeed;
        private float dumplingMoveToPanSpeed;

        /// <summary>
        /// Starts at 1 and rises by one per collect, plus one whenever an objects dumpling is
        /// chosen; its remainders mod 9 and mod 14 pick the kind of the next dumpling.
        /// </summary>
        private int collectedDumplingsIncrementer;

        /// <summary>
        /// A touch moves Deactivated to ActivationWaiting, releasing all touches moves
        /// ActivationWaiting to Activated, and when the short timer then fires the sound plays and
        /// the state resets.
        /// </summary>
        private enum WrongTouchDetectorState
        {
            Deactivated,
            ActivationWaiting, ActivationWaiting_2,
            Activated
        }

        private BRITETIX_Timer wrongClickDetectorLockTimer;
        private BRITETIX_Timer wrongClickDetectorTimer;
        private WrongTouchDetectorState wrongTouchDetectorState;

        private float difficultyIncreaseDelay;
        private BRITETIX_Timer difficultyIncreaseTimer;
        private BRITETIX_Timer difficultyIncreaseOffTimer;

        override protected void InitializeInherit(GameEngineToken token)
        {
            createDumplingTimer = new BRITETIX_Timer();
            createDumplingForObjectsGameTimer = new BRITETIX_Timer().Wait(createDumplingForObjectsGameDelay);
            dumplingControllers = new List<DumplingController>();

            musicManager = GameEngine.GetInstance().GetManager<MusicManager.MusicManager>();

            // Overrides the field initializer, so dumplings come 8 seconds apart unless a collect
            // or destroy event shortens the wait to 0.1 seconds.
            createDumplingDelay = 8f;
            dumplingControllerLifeTime = 3f;
            dumplingShowSpeed = 0.3f;
            dumplingHideSpeed = 0.3f;
            dumplingMoveToPanSpeed = 3f;

            collectedDumplingsIncrementer = 1;

            wrongClickDetectorLockTimer = new BRITETIX_Timer();

            panelDumplings = GameEngine.GetInstance().GetPanel<PanelDumplings>();

            difficultyIncreaseDelay = 10f;
            difficultyIncreaseTimer = new BRITETIX_Timer().Wait(difficultyIncreaseDelay);
            // After this 60-second timer is ready, the next ramp step is the last, because the
            // ramp timer is then set to null.
            difficultyIncreaseOffTimer = new BRITETIX_Timer().Wait(60f);
        }

        override protected void StartInherit(GameEngineToken token)
        {

        }

        override protected void UpdateInherit(GameEngineToken token)
        {
            if (GameEngine.GetInstance().GetGameMode() == GameMode.DumplingsGame)
            {
                if (difficultyIncreaseTimer != null && difficultyIncreaseTimer.IfReady())
                {
                    // Each step scales life time by 0.9 and every speed by 1.1; on the first step,
                    // life time goes from 3 to 2.7 and move-to-pan speed from 3 to 3.3.
                    float speedMultiplier = 0.9f;
                    difficultyIncreaseTimer.Wait(difficultyIncreaseDelay);

                    dumplingControllerLifeTime *= speedMultiplier;
                    dumplingShowSpeed *= 1f + (1f - speedMultiplier);
                    dumplingHideSpeed *= 1f + (1f - speedMultiplier);
                    dumplingMoveToPanSpeed *= 1f + (1f - speedMultiplier);

                    // Checked only when a ramp step fires, so the ramp ends at the first step at
                    // or after the 60-second mark.
                    if (difficultyIncreaseOffTimer.IfReady())
                    {
                        difficultyIncreaseTimer = null;
                    }
                }
            }

            // The lock timer, re-armed for 0.05 seconds by DeactivateWrongTouchDetector, keeps a
            // touch from arming the detector again right after a reset.
            if (wrongClickDetectorLockTimer.IfReady())
            {
                if (Input.touchCount > 0 && wrongTouchDetectorState == WrongTouchDetectorState.Deactivated)
                {
                    wrongTouchDetectorState = WrongTouchDetectorState.ActivationWaiting;
                }
                else if (Input.touchCount == 0 && wrongTouchDetectorState == WrongTouchDetectorState.ActivationWaiting)
                {
                    // Releasing all touches opens a 0.05-second window; a call to
                    // DeactivateWrongTouchDetector before it ends clears the state and the timer,
                    // so no sound plays.
                    wrongClickDetectorTimer = new BRITETIX_Timer().Wait(0.05f);
                    wrongTouchDetectorState = WrongTouchDetectorState.Activated;
                }
            }

            if (wrongTouchDetectorState == WrongTouchDetectorState.Activated && wrongClickDetectorTimer != null && wrongClickDetectorTimer.IfReady())
            {
                DeactivateWrongTouchDetector();
                musicManager.AudioPlay(MusicType.EmptySpaceTap, false);
            }

            bool createDumpling = false;
            bool goldenDumpling = false;
            bool createDumplingForObjects = false;

            if (GameEngine.GetInstance().GetGameMode() == GameMode.DumplingsGame)
            {
                if (createDumplingTimer.IfReady())
                {
                    createDumplingTimer.Wait(createDumplingDelay);
                    createDumpling = true;
                    // With the counter at 14 the dumpling is golden; at 126, divisible by both 9
                    // and 14, objects wins and golden is cleared. The counter otherwise only
                    // changes on collect, so an uncollected golden turn gives golden again.
                    goldenDumpling = collectedDumplingsIncrementer % 14 == 0;
                    createDumplingForObjects = collectedDumplingsIncrementer % 9 == 0;
                    if (createDumplingForObjects)
                    {
                        // Bumping the counter here moves it off a multiple of 9, so the next
                        // creation is not another objects dumpling; with the counter at 9 it
                        // becomes 10.
                        collectedDumplingsIncrementer += 1;
                        goldenDumpling = false;
                    }
                    createDumplingsIncrementer += 1;
                }
            }
            else if (createDumplingForObjectsGameTimer.IfReady())
            {
                // In this branch a fresh 12-second timer is made for each dumpling, and each one
                // is an objects dumpling.
                createDumplingForObjectsGameTimer = new BRITETIX_Timer().Wait(createDumplingForObjectsGameDelay);
                createDumpling = true;
                createDumplingForObjects = true;
            }

            if (createDumpling)
            {
                // The manager subscribes to the controller's events and applies the current life
                // time and speeds before tracking it.
                DumplingController dumplingController = panelDumplings.CreateDumpling(goldenDumpling, createDumplingForObjects);
                dumplingController.SetLifeTimer(dumplingControllerLifeTime);
                dumplingController.OnDestroyEvent += ListenerDumplingControllerDestroyEvent;
                dumplingController.OnCollectEvent += ListenerDumplingControllerCollectEvent;

                dumplingController
                    .SetShowSpeed(dumplingShowSpeed)
                    .SetHideSpeed(dumplingHideSpeed)
                    .SetMoveToPanSpeed(dumplingMoveToPanSpeed);

                dumplingControllers.Add(dumplingController);
            }
        }

        override protected void FixedUpdateInherit(GameEngineToken token)
        {

        }

        override protected void DestroyInherit(GameEngineToken token)
        {
            // Destroys the GameObject of each tracked dumpling when the manager is destroyed.
            if (dumplingControllers != null)
            {
                foreach (DumplingController dumplingController in dumplingControllers)
                {
                    GameObject.Destroy(dumplingController.GetGameObject());
                }
            }
        }

        /// <summary>
        /// Resets to Deactivated, drops any pending sound timer and locks re-arming for 0.05
        /// seconds; Update calls it after playing the sound, and a call from elsewhere cancels a
        /// pending sound.
        /// </summary>
        public void DeactivateWrongTouchDetector()
        {
            wrongTouchDetectorState = WrongTouchDetectorState.Deactivated;
            wrongClickDetectorTimer = null;
            wrongClickDetectorLockTimer.Wait(0.05f);
        }

        /// <summary>
        /// Freezes spawning, the ramp and its cutoff, and every live dumpling's life timer; the
        /// ramp timer is null-checked because it is dropped once the ramp ends.
        /// </summary>
        public void PauseLifeTimer()
        {
            createDumplingTimer.Pause();
            createDumplingForObjectsGameTimer.Pause();
            if (difficultyIncreaseTimer != null)
            {
                difficultyIncreaseTimer.Pause();
            }
            difficultyIncreaseOffTimer.Pause();
            foreach (DumplingController dumplingController in dumplingControllers)
            {
                dumplingController.PauseLifeTimer();
            }
        }

        /// <summary>
        /// Resumes the same timers and dumplings that PauseLifeTimer pauses.
        /// </summary>
        public void ResumeLifeTimer()
        {
            createDumplingTimer.Resume();
            createDumplingForObjectsGameTimer.Resume();
            if (difficultyIncreaseTimer != null)
            {
                difficultyIncreaseTimer.Resume();
            }
            difficultyIncreaseOffTimer.Resume();
            foreach (DumplingController dumplingController in dumplingControllers)
            {
                dumplingController.ResumeLifeTimer();
            }
        }

        /// <summary>
        /// Maps the pointer into each dumpling's local space and fires the click event on every
        /// dumpling whose rect contains it, not only the top one.
        /// </summary>
        public void CheckDumplingClick()
        {
            Vector2 mousePosition = GameEngine.GetInstance().mainCanvasCamera.ScreenToWorldPoint(Input.mousePosition);

            // Walking from the end keeps the indices valid if a click event leads to the dumpling
            // leaving the list during the loop.
            for (int i = dumplingControllers.Count - 1; i >= 0; --i)
            {
                DumplingController dumplingController = dumplingControllers[i];
                RectTransform dumplingRectTransform = dumplingController.GetRectTransform();

                Vector2 point = dumplingRectTransform.worldToLocalMatrix.MultiplyPoint(mousePosition);

                if (dumplingRectTransform.rect.Contains(point))
                {
                    dumplingController.ActivateClickEvent();
                }
            }
        }

        private void ListenerDumplingControllerDestroyEvent(DumplingController script)
        {
            // A dumpling that ends without being collected, or whose IfTimer is true, cuts the
            // wait for the next dumpling to 0.1 seconds.
            if (script.IfTimer() || !script.IfCollected())
            {
                createDumplingTimer.Wait(0.1f);
            }
            dumplingControllers.Remove(script);
        }

        /// <summary>
        /// A collect also cuts the wait for the next dumpling to 0.1 seconds and advances the
        /// counter that picks golden and objects dumplings.
        /// </summary>
        private void ListenerDumplingControllerCollectEvent(DumplingController script)
        {
            //Create dumpling
            createDumplingTimer.Wait(0.1f);

            collectedDumplingsIncrementer += 1;
        }
    }
}
