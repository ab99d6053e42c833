using UnityEngine;

namespace Games.ZenvotoDumplings.Core
{
    /// <summary>
    /// Countdown on the game clock. A new timer is ready at once; Wait sets the time left, Pause
    /// freezes it and Resume lets it run on.
    /// </summary>
    public class BRITETIX_Timer
    {
        private double readyTime;
        private double pausedLeftTime;
        private bool isPaused;

        public BRITETIX_Timer()
        {
            readyTime = Time.time;
        }

        /// <summary>
        /// Seconds until ready; a paused timer keeps them until Resume.
        /// </summary>
        public BRITETIX_Timer Wait(double seconds)
        {
            if (isPaused)
            {
                pausedLeftTime = seconds;
            }
            else
            {
                readyTime = Time.time + seconds;
            }
            return this;
        }

        public bool IfReady()
        {
            return GetLeftTime() <= 0;
        }

        public void Pause()
        {
            if (isPaused)
            {
                return;
            }
            pausedLeftTime = GetLeftTime();
            isPaused = true;
        }

        public void Resume()
        {
            if (!isPaused)
            {
                return;
            }
            isPaused = false;
            readyTime = Time.time + pausedLeftTime;
        }

        public bool IfPaused()
        {
            return isPaused;
        }

        public double GetLeftTimeInMs()
        {
            return System.Math.Max(0, GetLeftTime()) * 1000;
        }

        /// <summary>
        /// Whole seconds left, rounded up, as a countdown shows them.
        /// </summary>
        public int GetLeftTimeInS()
        {
            return (int)System.Math.Ceiling(System.Math.Max(0, GetLeftTime()));
        }

        private double GetLeftTime()
        {
            return isPaused ? pausedLeftTime : readyTime - Time.time;
        }
    }
}
