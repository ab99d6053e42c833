/*
 * Plays named sounds for the hockey game on whatever AudioSource the caller passes. Fixed clips
 * come from an inspector list matched by event name. The names Idle, Funny and Sad draw a clip
 * from a voice set loaded for "Hockey". The component registers itself in Awake so other
 * components reach it through the shared reference holder.
 */
using UnityEngine;
using Project.Avatars.Zenvoto;

namespace Games.ZenvotoHockey
{
    [System.Serializable]
    public class EventsWithSounds
    {
        public string eventName;
        public AudioClip audioClip;
    }

    [System.Serializable]
    public class RandomEventsWithSounds
    {
        public string eventName;
        public AudioClip[] audioClip;
    }

    public class SoundController : MonoBehaviour
    {
        [SerializeField] private EventsWithSounds[] eventsWithSounds;
        private AudioSource audioSource;
        private ZenvotoVoice _zenvotoVoice = new ZenvotoVoice("Hockey");
        private void Awake()
        {
            ObjectRiferences.soundController = this;
            audioSource = GetComponent<AudioSource>();
            _zenvotoVoice.Load();
        }

        private void Start()
        {
            _zenvotoVoice.Load(); 
        }

        public AudioClip GetAudioClip(string eventName)
        {
            // Linear search: the first entry with an equal name wins, and an unknown name returns
            // null.
            foreach(var value in eventsWithSounds)
            {
                if (value.eventName.Equals(eventName))
                {
                    return value.audioClip;
                }
            }
            return null;
        }

        public AudioSource GetAudioSource()
        {
            return audioSource;
        }

        public void SoundPlay(AudioSource audioSource, string eventName)
        {
            if (audioSource == null)
            {
                return;
            }
            // An unknown name leaves the source with no clip when Play is called.
            audioSource.clip = GetAudioClip(eventName);
            audioSource.Play();
        }

        public void RandomSoundPlay(AudioSource audioSource, string eventName)
        {
            if (audioSource == null)
            {
                return;
            }
            audioSource.clip = RandomGetAudioClip(eventName);
            audioSource.Play();
        }

        /// <summary>
        /// Only the three names below are routed to the voice set; any other name returns null.
        /// </summary>
        public AudioClip RandomGetAudioClip(string eventName)
        {
            if (eventName == "Idle")
            {
                return _zenvotoVoice.GetIdleSound();
            }
            else if (eventName == "Funny")
            {
                return _zenvotoVoice.GetFunnySound();
            }
            else if (eventName == "Sad")
            {
                return _zenvotoVoice.GetSadSound();
            }
            return null;
        }

        public void SoundPause(AudioSource audioSource, bool pause)
        {
            if (audioSource == null)
            {
                return;
            }
            if (pause)
            {
                audioSource.Pause();
            }
            else
            {
                audioSource.Play();
            }
        }
    }
}
