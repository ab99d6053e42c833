/*
 * Holds the per-level settings array, which GameManager indexes by its current level, using each
 * entry's levelTime as the wait before the next level.
 */
using Games.ZenvotoDumplings.GameEngine;
using Games.ZenvotoDumplings.Managers.Settings;

namespace Games.ZenvotoDumplings.Managers.GameManager.Settings
{
    public class GameSettings : SettingsBase
    {
        public LevelSettings[] levelSettings;

        override protected void InitializeInherit(GameEngineToken token)
        {

        }

        public LevelSettings[] GetLevelSettings()
        {
            return levelSettings;
        }

        [System.Serializable]
        public class LevelSettings
        {
            /// <summary>
            /// Passed to the level timer's Wait when the level starts.
            /// </summary>
            public float levelTime;

            public int objectsCount;
            public float showTimeFrom;
            public float showTimeTo;
            public float delayBetweenShowsFrom;
            public float delayBetweenShowsTo;
        }
    }
}
