using UnityEngine;

namespace Project
{
    /// <summary>
    /// Gameplay element.
    /// </summary>
    public abstract class GameplayElement : MonoBehaviour, IGameplayElement
    {
        /// <summary>
        /// Called when this instance is enabled.
        /// </summary>
        protected virtual void OnEnable()
        {
            // Registration follows enable state, so a disabled element receives no GameStart,
            // GameUpdate or GameFinish calls.
            Gameplay.AddElement(this);
        }

        /// <summary>
        /// Called when this instance is disabled.
        /// </summary>
        protected virtual void OnDisable()
        {
            Gameplay.RemoveElement(this);
        }

        /// <summary>
        /// Game start notify interface.
        /// </summary>
        /// <param name="context">Gameplay context.</param>
        public virtual void GameStart(IGameplayContext context)
        {
        }

        /// <summary>
        /// Game update notify interface.
        /// </summary>
        /// <param name="context">Gameplay context.</param>
        public virtual void GameUpdate(IGameplayContext context)
        {
        }

        /// <summary>
        /// Game finish notify interface.
        /// </summary>
        /// <param name="context">Gameplay context.</param>
        public virtual void GameFinish(IGameplayContext context)
        {
        }
    }
}
