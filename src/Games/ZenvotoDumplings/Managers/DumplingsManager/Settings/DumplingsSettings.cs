/*
 * Holds the normal and golden dumpling prefabs, set through public serialized fields and returned
 * unchanged by the getters.
 */
using Games.ZenvotoDumplings.GameEngine;
using Games.ZenvotoDumplings.Managers.Settings;
using UnityEngine;

namespace Games.ZenvotoDumplings.Managers.DumplingsManager.Settings
{
    public class DumplingsSettings : SettingsBase
    {
        public Transform dumplingPrefab;
        public Transform dumplingGoldenPrefab;

        override protected void InitializeInherit(GameEngineToken token)
        {

        }

        public Transform GetDumplingPrefab()
        {
            return dumplingPrefab;
        }

        public Transform GetDumplingGoldenPrefab()
        {
            return dumplingGoldenPrefab;
        }
    }
}
