/*
 * A clock button in the UI. Awake fetches the game, music and dumplings managers through the
 * engine and hooks up the click. TimerManager gives the clock a life timer and pauses or resumes
 * it. FixedUpdate removes the clock once that timer is ready, but only while the round is running,
 * not paused or finished, and the game has started.
 */
using Games.ZenvotoDumplings.Core;
using Games.ZenvotoDumplings.Types;
using UnityEngine;
using UnityEngine.UI;

namespace Games.ZenvotoDumplings.GameEngine.Managers.TimerManager.Controllers
{
    using DumplingsManager = DumplingsManager.DumplingsManager;
    using GameManager = GameManager.GameManager;
    using MusicManager = MusicManager.MusicManager;

    /// <summary>
    /// A clock to collect: a tap adds 5 seconds, as a clock dumpling does; untapped, it goes after
    /// its life time.
    /// </summary>
    public class TimerController : MonoBehaviour
    {
        /// <summary>
        /// Null until SetLifeTimer is called; until then the clock never expires and taps on it are
        /// ignored.
        /// </summary>
        private BRITETIX_Timer lifeTimer;

        private GameManager gameManager;
        private MusicManager musicManager;
        private DumplingsManager dumplingsManager;

        void Awake()
        {
            gameManager = GameEngine.GetInstance().GetManager<GameManager>();
            musicManager = GameEngine.GetInstance().GetManager<MusicManager>();
            dumplingsManager = GameEngine.GetInstance().GetManager<DumplingsManager>();

            GetComponent<Button>().onClick.AddListener(ListenerClickEvent);
        }

        void Start()
        {
            CYTEBEX.HelperEffects.GetEffect(CYTEBEX.HelperEffects.EffectType.CLOCK_GLOW, transform, Vector3.zero, 200f).SetLayer("CanvasUI1");
        }

        void FixedUpdate()
        {
            // While paused, finished or not yet started, the clock is not removed; its timer is
            // paused separately through PauseLifeTimer.
            if (Project.Gameplay.Paused || Project.Gameplay.Finished || !gameManager.IfGameStarted())
                return;

            if (lifeTimer != null && lifeTimer.IfReady())
                Destroy(gameObject);
        }

        /// <summary>
        /// Returns this, so TimerManager can chain it onto CreateTimer.
        /// </summary>
        public TimerController SetLifeTimer(float value)
        {
            lifeTimer = new BRITETIX_Timer().Wait(value);
            return this;
        }

        public void PauseLifeTimer()
        {
            if (lifeTimer != null)
                lifeTimer.Pause();
        }

        public void ResumeLifeTimer()
        {
            if (lifeTimer != null)
                lifeTimer.Resume();
        }

        private void ListenerClickEvent()
        {
            // A paused clock, or one without a life timer, cannot be collected.
            if (lifeTimer == null || lifeTimer.IfPaused())
                return;

            dumplingsManager.DeactivateWrongTouchDetector();

            CYTEBEX.HelperEffects.GetEffect(CYTEBEX.HelperEffects.EffectType.TAP_CLOCK, transform.parent, transform.localPosition, 115f).SetLayer("UI").SetOrderInLayer(4).Destroy(2f);

            gameManager.AddTime(5);
            musicManager.AudioPlay(MusicType.TimerTap);

            // Unity destroys the object at the end of the frame, so clearing the timer makes a
            // second click in the same frame return early instead of adding time twice.
            lifeTimer = null;
            Destroy(gameObject);
        }
    }
}
