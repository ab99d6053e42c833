using Games.ZenvotoDumplings.GameEngine;
using Games.ZenvotoDumplings.Managers.Settings;
using UnityEngine;

namespace Games.ZenvotoDumplings.Managers.TimerManager.Settings
{
    public class TimerManagerSettings : SettingsBase
    {
        /// <summary>
        /// Prefab for the clocks that add time, with a Button, assigned in the inspector.
        /// </summary>
        public Transform timerPrefab;

        override protected void InitializeInherit(GameEngineToken token)
        {

        }

        public Transform GetTimerPrefab()
        {
            return timerPrefab;
        }
    }
}
