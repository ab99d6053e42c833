/*
 * The public lifecycle methods take the engine's token and forward to the abstract Inherit hooks.
 * Update and FixedUpdate are gated by the active flag, while Initialize, Start and Destroy always
 * run.
 */
namespace Games.ZenvotoDumplings.GameEngine
{
    /// <summary>
    /// A manager the game engine creates and ticks. A deactivated manager skips its updates; all
    /// start active.
    /// </summary>
    public abstract class ManagerBase
    {
        /// <summary>
        /// Only the two tick methods read this flag; a deactivated manager is still started and
        /// destroyed.
        /// </summary>
        private bool isActive = true;

        public void Activate()
        {
            isActive = true;
        }

        public void Deactivate()
        {
            isActive = false;
        }

        public void Initialize(GameEngineToken token)
        {
            InitializeInherit(token);
        }

        public void Start(GameEngineToken token)
        {
            StartInherit(token);
        }

        public void Update(GameEngineToken token)
        {
            if (isActive)
            {
                UpdateInherit(token);
            }
        }

        public void FixedUpdate(GameEngineToken token)
        {
            if (isActive)
            {
                FixedUpdateInherit(token);
            }
        }

        public void Destroy(GameEngineToken token)
        {
            DestroyInherit(token);
        }

        /// <summary>
        /// Every subclass must implement all five hooks, even as empty bodies, as most of them do
        /// here.
        /// </summary>
        protected abstract void InitializeInherit(GameEngineToken token);
        protected abstract void StartInherit(GameEngineToken token);
        protected abstract void UpdateInherit(GameEngineToken token);
        protected abstract void FixedUpdateInherit(GameEngineToken token);
        protected abstract void DestroyInherit(GameEngineToken token);
    }
}
