/*
 * Drives the gameplay music from game events. PAUSED pauses the track, RESUME plays it again, and
 * STARTED stops it and replays it from the start. It listens only while enabled. Start restarts
 * the track if a game is already running when this object starts.
 */
using UnityEngine;
using Project.Events;

namespace Project
{
    public class GameplayMusic : MonoBehaviour, IEventListener<GameEvent>
    {
        private AudioSource _source;

        // Использование события для определенного индивидуального (получателя)
        void IEventListener<GameEvent>.HandleEvent(GameEvent e)
        {
            if (e.Special == GameEvent.PAUSED)
            {
                PauseMusic();
            }

            if (e.Special == GameEvent.RESUME)
            {
                UnPauseMusic();
            }

            if (e.Special == GameEvent.STARTED)
            {
                RestartMusic();
            }
        }

        private void Start()
        {
            // Takes the AudioSource on this object; without one, every music call returns early.
            _source = audio;

            if (Gameplay.IsPlaying)
            {
                RestartMusic();
            }
        }

        private void PauseMusic()
        {
            if (_source == null)
            {
                return;
            }

            _source.Pause();
        }

        private void UnPauseMusic()
        {
            if (_source == null)
            {
                return;
            }

            _source.Play();
        }

        private void RestartMusic()
        {
            if (_source == null)
            {
                return;
            }

            // Stop before Play makes the track start from its beginning whatever state it was in.
            _source.Stop();
            _source.Play();
        }

        private void OnEnable()
        {
            Notification<GameEvent>.AddListener(this);
        }

        private void OnDisable()
        {
            Notification<GameEvent>.RemoveListener(this);
        }
    }
}
