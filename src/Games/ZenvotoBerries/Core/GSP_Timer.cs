using Games.ZenvotoDumplings.Core;

namespace Games.ZenvotoBerries.Core
{
    /// <summary>
    /// The countdown of BRITETIX_Timer under the name the mini-games use; Wait gives back this
    /// timer.
    /// </summary>
    public class GSP_Timer : BRITETIX_Timer
    {
        public new GSP_Timer Wait(double seconds)
        {
            base.Wait(seconds);
            return this;
        }
    }
}
