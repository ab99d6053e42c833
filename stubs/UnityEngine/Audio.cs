// Stand-in for Unity's audio: clips are blank placeholders with a length; a source keeps its clip and plays it over
// that length in game time (isPlaying, time, loop, pause). Nothing is heard; "screen" shows what plays.
using System.Collections.Generic;

namespace UnityEngine {

	public class AudioClip : Object {
		public float length = 1f;
		public int frequency = 44100;
		public int channels = 1;
		public int samples { get { return (int)(length * frequency); } }
		public static AudioClip Create( string name, int lengthSamples, int channels, int frequency, bool stream ) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency, channels = channels, frequency = frequency };
		}
	}

	public class AudioListener : Behaviour {
		public static float volume { get; set; } = 1;
		public static bool pause { get; set; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float spatialBlend;
		public int priority = 128;

		bool _playing, _paused;
		float _startTime, _pausedAt;
		AudioClip _playingClip;
		static readonly List<KeyValuePair<AudioClip, float>> _oneShots = new List<KeyValuePair<AudioClip, float>>();

		/// <summary> The clips played by PlayOneShot and PlayClipAtPoint, newest last (what the speakers would give out). </summary>
		public static IReadOnlyList<KeyValuePair<AudioClip, float>> OneShots { get { return _oneShots; } }

		float Length { get { return _playingClip == null ? 0 : _playingClip.length / System.Math.Max(0.01f, System.Math.Abs(pitch)); } }

		public bool isPlaying {
			get {
				if( !_playing || _paused || _playingClip == null || !isActiveAndEnabled ) return false;
				return loop || Time.time - _startTime < Length;
			}
		}
		public float time {
			get {
				if( !_playing || _playingClip == null ) return 0;
				var t = (_paused ? _pausedAt : Time.time) - _startTime;
				return loop && Length > 0 ? t % Length : System.Math.Min(t, Length);
			}
			set { _startTime = Time.time - value; }
		}

		/// <summary> Plays the clip from its start; a paused source with the same clip goes on where it paused. </summary>
		public void Play() {
			if( _paused && _playingClip == clip ) { UnPause(); return; }
			_playingClip = clip;
			_playing = clip != null;
			_paused = false;
			_startTime = Time.time;
		}
		public void Play( ulong delay ) { Play(); }
		public void PlayDelayed( float delay ) { Play(); _startTime = Time.time + delay; }
		public void Stop() { _playing = false; _paused = false; }
		public void Pause() {
			if( !_playing || _paused ) return;
			_paused = true;
			_pausedAt = Time.time;
		}
		public void UnPause() {
			if( !_paused ) return;
			_paused = false;
			_startTime += Time.time - _pausedAt;
		}
		public void PlayOneShot( AudioClip c ) { PlayOneShot(c, 1); }
		public void PlayOneShot( AudioClip c, float volumeScale ) {
			if( c != null ) _oneShots.Add(new KeyValuePair<AudioClip, float>(c, Time.time));
		}
		public static void PlayClipAtPoint( AudioClip c, Vector3 position ) { PlayClipAtPoint(c, position, 1); }
		public static void PlayClipAtPoint( AudioClip c, Vector3 position, float volume ) {
			if( c != null ) _oneShots.Add(new KeyValuePair<AudioClip, float>(c, Time.time));
		}
		internal override void OnEngineEnable() {
			if( playOnAwake && clip != null && !_playing ) Play();
		}
		internal override void OnEngineDisable() { _playing = false; }
	}
}
