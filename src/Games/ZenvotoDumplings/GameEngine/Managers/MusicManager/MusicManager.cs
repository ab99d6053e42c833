/*
 * Adds AudioSource components to the engine's game object. There is one source per music type,
 * created the first time that type is played and reused afterwards, plus one shared voice source
 * made during Initialize. Clips are loaded from Resources by the enum value's name.
 */
using System.Collections.Generic;
using Games.ZenvotoDumplings.Types;
using UnityEngine;

namespace Games.ZenvotoDumplings.GameEngine.Managers.MusicManager
{
    /// <summary>
    /// Plays the clip of each music type (Resources/Sounds/Dumplings/&lt;type&gt;) on a source of its
    /// own, and the mascot's voice for each animation (Resources/Sounds/Dumplings/Zenvoto/&lt;type&gt;).
    /// </summary>
    public class MusicManager : ManagerBase
    {
        private const string SoundsPath = "Sounds/Dumplings/";

        /// <summary>
        /// The engine's game object, so the sources share its lifetime.
        /// </summary>
        private GameObject audioGameObject;
        private Dictionary<MusicType, AudioSource> audioSources;
        private AudioSource zenvotoAudioSource;

        override protected void InitializeInherit(GameEngineToken token)
        {
            audioGameObject = GameEngine.GetInstance().gameObject;
            audioSources = new Dictionary<MusicType, AudioSource>();
            // Made up front so that AudioStopAll and the voice method work even before any music
            // has played.
            zenvotoAudioSource = CreateAudioSource();
        }

        override protected void StartInherit(GameEngineToken token)
        {

        }

        override protected void UpdateInherit(GameEngineToken token)
        {

        }

        override protected void FixedUpdateInherit(GameEngineToken token)
        {

        }

        override protected void DestroyInherit(GameEngineToken token)
        {

        }

        public void AudioPlay(MusicType musicType, bool loop = false)
        {
            AudioSource audioSource;
            // The first play of a type creates its source and loads its clip once; a later play
            // reuses both and restarts the clip from the start.
            if (!audioSources.TryGetValue(musicType, out audioSource))
            {
                audioSource = CreateAudioSource();
                // The path is the prefix plus the enum name, for example TimerTap gives
                // "Sounds/Dumplings/TimerTap".
                audioSource.clip = Resources.Load<AudioClip>(SoundsPath + musicType);
                audioSources[musicType] = audioSource;
            }
            // Set on every call, so a later call with the default false stops a looping type from
            // looping.
            audioSource.loop = loop;
            audioSource.Play();
        }

        public void AudioStopAll()
        {
            foreach (AudioSource audioSource in audioSources.Values)
            {
                audioSource.Stop();
            }
            zenvotoAudioSource.Stop();
        }

        public void PlayZenvotoSoundAudioClip(ZenvotoAnimationType zenvotoAnimationType)
        {
            // The clip is reloaded on every call, and there is a single voice source, so a new
            // voice line cuts off the one playing; for example ZenvotoSad2 loads
            // "Sounds/Dumplings/Zenvoto/ZenvotoSad2".
            zenvotoAudioSource.clip = Resources.Load<AudioClip>(SoundsPath + "Zenvoto/" + zenvotoAnimationType);
            zenvotoAudioSource.Play();
        }

        private AudioSource CreateAudioSource()
        {
            AudioSource audioSource = audioGameObject.AddComponent<AudioSource>();
            // Keeps the newly added component silent until Play is called.
            audioSource.playOnAwake = false;
            return audioSource;
        }
    }
}
