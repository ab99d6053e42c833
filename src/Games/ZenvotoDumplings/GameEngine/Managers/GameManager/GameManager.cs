/*
 * Runs the game session: it pauses, resumes and stops the dumplings, timer, collectable-object and
 * character animation managers together, and moves through the configured levels on a timer.
 * ResumeGame only schedules a start: a countdown of 3 seconds when the canvas interface is active,
 * or 0 otherwise, ends in StartGame called from Update. The level time left is saved in
 * milliseconds when a started game is paused or stopped, and restored when it starts again. Score
 * and time limits go to the shared gameplay context, and the canvas interface is told of them when
 * it is active.
 */
using Games.ZenvotoDumplings.Core;
using Games.ZenvotoDumplings.GameEngine.Managers.DumplingsManager;
using Games.ZenvotoDumplings.GameEngine.Managers.ZenvotoAnimationManager;
using Games.ZenvotoDumplings.GameEngine.Managers.MusicManager;
using Games.ZenvotoDumplings.GameEngine.Managers.TimerManager;
using Games.ZenvotoDumplings.GameEngine.Managers.TutorialManager;
using Games.ZenvotoDumplings.Managers.CollectableObjectsManager;
using Games.ZenvotoDumplings.Managers.GameManager.Settings;
using Games.ZenvotoDumplings.Types;
using UnityEngine;

namespace Games.ZenvotoDumplings.GameEngine.Managers.GameManager
{
    using GameEngine = Games.ZenvotoDumplings.GameEngine.GameEngine;

    public class GameManager : ManagerBase
    {
        private DumplingsManager.DumplingsManager dumplingsManager;
        private CollectableObjectsManager collectableObjectsManager;
        private TimerManager.TimerManager timerManager;
        private MusicManager.MusicManager musicManager;
        private TutorialManager.TutorialManager tutorialManager;
        private ZenvotoAnimationManager.ZenvotoAnimationManager zenvotoAnimationManager;

        private GameSettings gameSettings;

        /// <summary>
        /// Countdown set by ResumeGame; while it is non-null a start is pending, and Update leaves
        /// level timing alone until it fires.
        /// </summary>
        private BRITETIX_Timer activateGameTimer;

        private int currentLevel;
        private BRITETIX_Timer changeLevelTimer;
        /// <summary>
        /// Level time left at the last pause or stop, restored by StartGame; it is only refreshed
        /// from a started game, so a pause during the countdown keeps the older value.
        /// </summary>
        private double changeLevelLeftTimeInMs;

        private bool isGameStopped = false;
        private bool isGameStarted = false;
        private bool isGamePaused = false;

        override protected void InitializeInherit(GameEngineToken token)
        {
            dumplingsManager = GameEngine.GetInstance().GetManager<DumplingsManager.DumplingsManager>();
            collectableObjectsManager = GameEngine.GetInstance().GetManager<CollectableObjectsManager>();
            timerManager = GameEngine.GetInstance().GetManager<TimerManager.TimerManager>();
            musicManager = GameEngine.GetInstance().GetManager<MusicManager.MusicManager>();
            tutorialManager = GameEngine.GetInstance().GetManager<TutorialManager.TutorialManager>();
            zenvotoAnimationManager = GameEngine.GetInstance().GetManager<ZenvotoAnimationManager.ZenvotoAnimationManager>();

            gameSettings = GameEngine.GetInstance().GetSettings<GameSettings>();

            // Level 0 is read straight away, so the settings need at least one level entry.
            currentLevel = 0;
            changeLevelTimer = new BRITETIX_Timer().Wait(GetLevelSettings().levelTime);
            // Saving the full level time lets the first StartGame re-arm the level timer with it.
            changeLevelLeftTimeInMs = changeLevelTimer.GetLeftTimeInMs();
        }

        override protected void StartInherit(GameEngineToken token)
        {
            // Pausing first puts every manager into the stopped state, then ResumeGame schedules
            // the real start after the countdown; if the tutorial is active the game stays paused.
            PauseGame();
            ResumeGame();
        }

        override protected void UpdateInherit(GameEngineToken token)
        {
            // While stopped or paused nothing advances, including the level change check.
            if (isGameStopped || isGamePaused)
            {
                return;
            }

            if (activateGameTimer != null)
            {
                if (activateGameTimer.IfReady())
                {
                    activateGameTimer = null;
                    StartGame();
                }
            }
            else
            {
                if (changeLevelTimer.IfReady())
                {
                    currentLevel += 1;
                    // Past the last level the index is clamped back and the timer set very far
                    // off, so the last level keeps going; with 3 levels, index 3 becomes 2.
                    if (currentLevel >= gameSettings.GetLevelSettings().Length)
                    {
                        currentLevel = gameSettings.GetLevelSettings().Length - 1;
                        changeLevelTimer = new BRITETIX_Timer().Wait(999999);
                    }
                    else
                    {
                        changeLevelTimer = new BRITETIX_Timer().Wait(GetLevelSettings().levelTime);
                    }
                }
            }
        }

        override protected void FixedUpdateInherit(GameEngineToken token)
        {

        }

        override protected void DestroyInherit(GameEngineToken token)
        {

        }

        /// <summary>
        /// Reactivates and resumes every managed system, starts the background music, re-arms the
        /// level timer with the saved time and starts the gameplay clock.
        /// </summary>
        private void StartGame()
        {
            dumplingsManager.Activate();
            dumplingsManager.ResumeLifeTimer();

            timerManager.Activate();
            timerManager.ResumeLifeTimer();

            collectableObjectsManager.ResumeLifeTimer();

            zenvotoAnimationManager.Activate();
            zenvotoAnimationManager.ResumeTimer();

            musicManager.AudioPlay(MusicType.BackgroundMusic, true);

            if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
            {
                GameEngine.GetInstance().canvasInterface.StartGame();
            }

            // Divided by 1000 because the saved value is in milliseconds; 45000 ms becomes a 45
            // wait.
            changeLevelTimer.Wait(changeLevelLeftTimeInMs / 1000);

            isGameStarted = true;

            Project.Gameplay.Context.Time.Start();
        }

        /// <summary>
        /// Deactivates the managers and pauses their timers, stops all audio and the gameplay
        /// clock, and saves the level time only if the game had started.
        /// </summary>
        public void PauseGame()
        {
            if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
            {
                GameEngine.GetInstance().canvasInterface.PauseGame();
            }

            dumplingsManager.Deactivate();
            dumplingsManager.PauseLifeTimer();

            timerManager.Deactivate();
            timerManager.PauseLifeTimer();

            collectableObjectsManager.PauseLifeTimer();

            zenvotoAnimationManager.Deactivate();
            zenvotoAnimationManager.PauseTimer();

            musicManager.AudioStopAll();

            if (isGameStarted)
            {
                changeLevelLeftTimeInMs = changeLevelTimer.GetLeftTimeInMs();
            }

            isGamePaused = true;
            // Clearing isGameStarted makes a second pause keep the saved level time instead of
            // reading the level timer again.
            isGameStarted = false;

            Project.Gameplay.Context.Time.Stop();
        }

        /// <summary>
        /// Like PauseGame, but it sets isGameStopped, which makes Update return early, and it saves
        /// the level time whether or not the game had started; isGamePaused is left unchanged.
        /// </summary>
        public void StopGame()
        {
            if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
            {
                GameEngine.GetInstance().canvasInterface.StopGame();
            }

            isGameStopped = true;

            dumplingsManager.Deactivate();
            dumplingsManager.PauseLifeTimer();

            timerManager.Deactivate();
            timerManager.PauseLifeTimer();

            collectableObjectsManager.PauseLifeTimer();

            zenvotoAnimationManager.Deactivate();
            zenvotoAnimationManager.PauseTimer();

            musicManager.AudioStopAll();

            changeLevelLeftTimeInMs = changeLevelTimer.GetLeftTimeInMs();

            isGameStarted = false;

            Project.Gameplay.Context.Time.Stop();
        }

        /// <summary>
        /// While the tutorial reports active, this only hides the pause panel and returns, so the
        /// game stays paused and no countdown is set.
        /// </summary>
        public void ResumeGame()
        {
            if (tutorialManager.IfActivate())
            {
                if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
                {
                    GameEngine.GetInstance().canvasInterface.DeactivatePanelPause();
                }

                return;
            }

            if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
            {
                activateGameTimer = new BRITETIX_Timer().Wait(3);
                GameEngine.GetInstance().canvasInterface.ResumeGame();
            }
            else
            {
                // With no active canvas interface the countdown is zero, so StartGame runs on the
                // next Update.
                activateGameTimer = new BRITETIX_Timer().Wait(0);
            }

            isGamePaused = false;
        }

        public bool IfGameStopped()
        {
            return isGameStopped;
        }

        public bool IfGamePaused()
        {
            return isGamePaused;
        }

        public bool IfGameStarted()
        {
            return isGameStarted;
        }

        /// <summary>
        /// Raises the gameplay time limit by value and shows the change on the canvas interface
        /// when it is active.
        /// </summary>
        public void AddTime(int value)
        {
            Project.Gameplay.Context.Time.AddLimit(value);


            if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
            {
                GameEngine.GetInstance().canvasInterface.AddTime(value);
            }
        }

        public void AddPoints(int value)
        {
            Project.Gameplay.Context.AddScore(value);
            if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
            {
                GameEngine.GetInstance().canvasInterface.AddPoints(value);
            }
        }

        /// <summary>
        /// Update clamps currentLevel to the last entry, so the index stays inside the array.
        /// </summary>
        public GameSettings.LevelSettings GetLevelSettings()
        {
            return gameSettings.GetLevelSettings()[currentLevel];
        }

        /// <summary>
        /// Seconds left in the start countdown, or 0 when none is pending.
        /// </summary>
        public int GetActivateGameTimerLeftTimeInS()
        {
            return activateGameTimer != null ? activateGameTimer.GetLeftTimeInS() : 0;
        }
    }
}
