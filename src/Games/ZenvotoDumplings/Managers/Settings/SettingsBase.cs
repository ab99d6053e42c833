using Games.ZenvotoDumplings.GameEngine;
using UnityEngine;

namespace Games.ZenvotoDumplings.Managers.Settings
{
    /// <summary>
    /// Inspector data of a manager, set up by the game engine before any panel or manager.
    /// </summary>
    public abstract class SettingsBase : MonoBehaviour
    {
        public void Initialize(GameEngineToken token)
        {
            InitializeInherit(token);
        }

        protected abstract void InitializeInherit(GameEngineToken token);
    }
}
