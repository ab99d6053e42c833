/*
 * Spawns clocks through the collectible timer panel. The creation timer is rearmed each time it
 * fires, so clocks appear at a steady interval. The manager keeps the spawned controllers in a
 * list so that pause and resume reach every live clock, and it prunes destroyed ones each tick.
 */
using System.Collections.Generic;
using Games.ZenvotoDumplings.Core;
using Games.ZenvotoDumplings.GameEngine.Managers.TimerManager.Controllers;
using Games.ZenvotoDumplings.Types;
using Games.ZenvotoDumplings.UI;

namespace Games.ZenvotoDumplings.GameEngine.Managers.TimerManager
{
    /// <summary>
    /// Outside the dumplings mode, puts a clock that adds time on the collectible timer panel every
    /// 12 s; each stays for 3 s of play.
    /// </summary>
    public class TimerManager : ManagerBase
    {
        /// <summary>
        /// Both values are in seconds: the gap between clocks and how long each clock lives.
        /// </summary>
        private float createTimerDelay = 12f;
        private float timerLifeTime = 3f;

        private PanelCollectibleTimer panelCollectibleTimer;
        private BRITETIX_Timer createTimerTimer;
        private List<TimerController> timerControllers;

        override protected void InitializeInherit(GameEngineToken token)
        {
            panelCollectibleTimer = GameEngine.GetInstance().GetPanel<PanelCollectibleTimer>();
            createTimerTimer = new BRITETIX_Timer().Wait(createTimerDelay);
            timerControllers = new List<TimerController>();
        }

        override protected void StartInherit(GameEngineToken token)
        {

        }

        override protected void UpdateInherit(GameEngineToken token)
        {
            // In dumplings mode or without the panel nothing spawns, although the creation timer
            // was still started in Initialize.
            if (GameEngine.GetInstance().GetGameMode() == GameMode.DumplingsGame || panelCollectibleTimer == null)
            {
                return;
            }

            // Destroyed Unity objects compare equal to null, so clocks that expired or were tapped
            // are dropped here.
            timerControllers.RemoveAll(timerController => timerController == null);

            if (createTimerTimer.IfReady())
            {
                // Rearmed before spawning, so the next clock comes another 12 s later.
                createTimerTimer.Wait(createTimerDelay);
                timerControllers.Add(panelCollectibleTimer.CreateTimer().SetLifeTimer(timerLifeTime));
            }
        }

        override protected void FixedUpdateInherit(GameEngineToken token)
        {

        }

        override protected void DestroyInherit(GameEngineToken token)
        {

        }

        /// <summary>
        /// The null check covers clocks destroyed since the last prune; the spawn timer is paused
        /// along with the live clocks.
        /// </summary>
        public void PauseLifeTimer()
        {
            createTimerTimer.Pause();
            foreach (TimerController timerController in timerControllers)
            {
                if (timerController != null)
                {
                    timerController.PauseLifeTimer();
                }
            }
        }

        public void ResumeLifeTimer()
        {
            createTimerTimer.Resume();
            foreach (TimerController timerController in timerControllers)
            {
                if (timerController != null)
                {
                    timerController.ResumeLifeTimer();
                }
            }
        }
    }
}
