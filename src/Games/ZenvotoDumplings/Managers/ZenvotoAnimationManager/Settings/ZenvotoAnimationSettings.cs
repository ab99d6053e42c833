/*
 * Maps each animation type to a Spine animation name and a music type through a serialized array.
 * GetZenvotoAnimation returns the first entry whose type matches, so with duplicates the earlier
 * one wins, and it returns null when none matches.
 */
using Games.ZenvotoDumplings.GameEngine;
using Games.ZenvotoDumplings.Managers.Settings;
using Games.ZenvotoDumplings.Types;
using System.Linq;
using UnityEngine;

namespace Games.ZenvotoDumplings.Managers.ZenvotoAnimationManager.Settings
{
    public class ZenvotoAnimationSettings : SettingsBase
    {
        [SerializeField] private ZenvotoAnimationSettingsHolder[] zenvotoAnimationSettings;

        override protected void InitializeInherit(GameEngineToken token)
        {

        }

        public ZenvotoAnimationSettingsHolder GetZenvotoAnimation(ZenvotoAnimationType zenvotoAnimationType)
        {
            return zenvotoAnimationSettings.FirstOrDefault(animationSetting => animationSetting.zenvotoAnimationType == zenvotoAnimationType);
        }
        [System.Serializable]
        public class ZenvotoAnimationSettingsHolder
        {
            public string animationName;
            public ZenvotoAnimationType zenvotoAnimationType;
            public MusicType musicType;
        }
    }
}
