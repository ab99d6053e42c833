using System.Collections.Generic;
using Games.ZenvotoDumplings.GameEngine;
using Games.ZenvotoDumplings.Managers.Settings;
using UnityEngine;

namespace Games.ZenvotoDumplings.Managers.CollectableObjectsManager.Settings
{
    public class CollectableObjectsSettings : SettingsBase
    {
        /// <summary>
        /// The objects hidden behind masks; an object's sid is its index here.
        /// </summary>
        public Transform[] objectPrefabs;
        /// <summary>
        /// The glow of each object shown in its cell, at the object's sid.
        /// </summary>
        public Transform[] objectGlowPrefabs;

        override protected void InitializeInherit(GameEngineToken token)
        {

        }

        public IEnumerable<Transform> GetObjectPrefabs()
        {
            return objectPrefabs;
        }

        public Transform GetObjectGlowPrefab(int sid)
        {
            return objectGlowPrefabs[sid];
        }
    }
}
