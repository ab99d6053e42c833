// Stand-in for Unity's static services: Time (fixed frame step of game time), Application (an Android device,
// scene loading through the host, quit as a request), PlayerPrefs (a JSON file in persistentDataPath), Debug
// (standard output), Screen, QualitySettings, SystemInfo, AsyncOperation and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using UnityEngine.Internal;

namespace UnityEngine {

	public static class Time {
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// No smoothing: this is simply deltaTime.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		/// <summary>
		/// Advances by frame steps of game time, not by the wall clock as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static float fixedDeltaTime { get; set; } = Engine.FrameStep;
		/// <summary>
		/// Equal to time. FixedUpdate comes once a frame from Engine.Frame whatever fixedDeltaTime
		/// holds, where Unity steps it by fixedDeltaTime.
		/// </summary>
		public static float fixedTime { get { return time; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance( float step ) {
			frameCount++;
			unscaledDeltaTime = step;
			unscaledTime += step;
			realtimeSinceStartup += step;
			deltaTime = step * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}
		internal static void LevelLoaded() { timeSinceLevelLoad = 0; }
		internal static void Reset() {
			time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0;
			timeScale = 1;
			frameCount = 0;
		}
	}

	public enum RuntimePlatform {
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17
	}
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application {
		/// <summary> The stand-in plays an Android device. </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool isWebPlayer { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string persistentDataPath { get; set; } = Path.Combine(Environment.CurrentDirectory, "playerdata");
		public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		/// <summary>
		/// Fixed strings, where Unity reads these from the build's settings.
		/// </summary>
		public static string version { get { return "1.0"; } }
		public static string unityVersion { get { return "stand-in"; } }
		public static string bundleIdentifier { get { return "com.example.game"; } }
		public static string productName { get { return "Game"; } }
		/// <summary>
		/// Only stored: frames run at Engine.FrameStep whatever this is set to.
		/// </summary>
		public static int targetFrameRate { get; set; } = 60;
		public static bool runInBackground { get; set; }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary> From the environment's language: Russian for ru, else English. </summary>
		public static SystemLanguage systemLanguage {
			get {
				var lang = Environment.GetEnvironmentVariable("LANG") ?? CultureInfo.CurrentUICulture.Name;
				return lang.StartsWith("ru", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Russian : SystemLanguage.English;
			}
		}

		public static string loadedLevelName { get { return Engine.LoadedScene; } }
		public static int loadedLevel { get { return Engine.LoadedSceneIndex; } }
		/// <summary>
		/// Always 0 here, even when scenes are registered; Unity gives the number of scenes in the
		/// build.
		/// </summary>
		public static int levelCount { get { return 0; } }

		/// <summary> True for a scene the host registered (one in the build). </summary>
		public static bool CanStreamedLevelBeLoaded( string levelName ) { return Engine.HasScene(levelName); }
		public static void LoadLevel( string name ) { Engine.QueueLoad(name, false); }
		public static void LoadLevel( int index ) { Engine.QueueLoad(Engine.SceneName(index), false); }
		public static AsyncOperation LoadLevelAsync( string name ) { return Engine.QueueLoad(name, false); }
		public static void LoadLevelAdditive( string name ) { Engine.QueueLoad(name, true); }
		public static AsyncOperation LoadLevelAdditiveAsync( string name ) { return Engine.QueueLoad(name, true); }

		/// <summary> Quit is a request the host carries out after the frame. </summary>
		public static bool QuitRequested { get; set; }
		public static void Quit() { QuitRequested = true; }
		public static void ExternalCall( string functionName, params object[] args ) { }
		/// <summary>
		/// Logs the link instead of opening it.
		/// </summary>
		public static void OpenURL( string url ) { Debug.Log("OpenURL " + url); }

		public delegate void LogCallback( string condition, string stackTrace, LogType type );
		public static event LogCallback logMessageReceived;
		/// <summary>
		/// The stack trace argument is always empty.
		/// </summary>
		internal static void RaiseLog( string message, LogType type ) { logMessageReceived?.Invoke(message, "", type); }
	}

	public static class Debug {
		public static bool isDebugBuild { get { return true; } }
		static void Write( LogType type, string text ) {
			var prefix = type == LogType.Log ? "" : type + ": ";
			Console.WriteLine(prefix + text);
			Application.RaiseLog(text, type);
		}
		public static void Log( object message ) { Write(LogType.Log, message?.ToString() ?? "Null"); }
		public static void Log( object message, Object context ) { Log(message); }
		public static void LogFormat( string format, params object[] args ) { Log(string.Format(format, args)); }
		public static void LogWarning( object message ) { Write(LogType.Warning, message?.ToString() ?? "Null"); }
		public static void LogWarning( object message, Object context ) { LogWarning(message); }
		public static void LogError( object message ) { Write(LogType.Error, message?.ToString() ?? "Null"); }
		public static void LogError( object message, Object context ) { LogError(message); }
		public static void LogErrorFormat( string format, params object[] args ) { LogError(string.Format(format, args)); }
		public static void LogException( Exception exception ) { Write(LogType.Exception, exception.ToString()); }
		public static void LogException( Exception exception, Object context ) { LogException(exception); }
		public static void DrawLine( Vector3 start, Vector3 end, Color color = default, float duration = 0 ) { }
		public static void DrawRay( Vector3 start, Vector3 dir, Color color = default, float duration = 0 ) { }
	}

	/// <summary> Keys and values kept in PlayerPrefs.json in persistentDataPath, written on every change. </summary>
	public static class PlayerPrefs {
		sealed class Store {
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}
		static Store _store;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Data {
			get {
				if( _store == null ) {
					_store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) ?? new Store() : new Store();
				}
				return _store;
			}
		}
		internal static void Reload() { _store = null; }

		/// <summary>
		/// Every Set, DeleteKey and DeleteAll writes the file at once, so values are on disk
		/// without a call to Save; Unity writes on Save or on quit.
		/// </summary>
		public static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
		}

		public static bool HasKey( string key ) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
		public static void DeleteKey( string key ) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); Save(); }
		public static void DeleteAll() { _store = new Store(); Save(); }

		public static int GetInt( string key ) { return GetInt(key, 0); }
		public static int GetInt( string key, int defaultValue ) { return Data.ints.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt( string key, int value ) { DeleteOther(key); Data.ints[key] = value; Save(); }
		public static float GetFloat( string key ) { return GetFloat(key, 0); }
		public static float GetFloat( string key, float defaultValue ) { return Data.floats.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetFloat( string key, float value ) { DeleteOther(key); Data.floats[key] = value; Save(); }
		public static string GetString( string key ) { return GetString(key, ""); }
		public static string GetString( string key, string defaultValue ) { return Data.strings.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetString( string key, string value ) { DeleteOther(key); Data.strings[key] = value; Save(); }
		static void DeleteOther( string key ) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }
	}

	public static class Screen {
		/// <summary>
		/// Settable here; Unity's width and height are read-only and change through
		/// Screen.SetResolution.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get { return 160; } }
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; }
	}
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class QualitySettings {
		static readonly string[] _names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int _level = 3;
		public static string[] names { get { return _names; } }
		public static int GetQualityLevel() { return _level; }
		public static void SetQualityLevel( int index, bool applyExpensiveChanges = true ) { _level = Mathf.Clamp(index, 0, _names.Length - 1); }
		public static void IncreaseLevel( bool applyExpensiveChanges = false ) { SetQualityLevel(_level + 1); Debug.Log("Quality level: " + _names[_level]); }
		public static void DecreaseLevel( bool applyExpensiveChanges = false ) { SetQualityLevel(_level - 1); Debug.Log("Quality level: " + _names[_level]); }
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
		public static string deviceModel { get { return "stand-in"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public class AsyncOperation : YieldInstruction {
		internal bool _done;
		internal float _progress;
		public bool isDone { get { return _done; } }
		public float progress { get { return _progress; } }
		/// <summary>
		/// Has no effect: a queued load finishes at the end of the frame regardless, while Unity
		/// holds the load at 0.9 progress until this is true.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }
	}

	//---- attributes

	public class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute( string tooltip ) { this.tooltip = tooltip; } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute( string header ) { this.header = header; } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute() { height = 8; } public SpaceAttribute( float height ) { this.height = height; } }
	[AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : PropertyAttribute { public readonly int lines; public MultilineAttribute() { lines = 3; } public MultilineAttribute( int lines ) { this.lines = lines; } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute( float min, float max ) { this.min = min; this.max = max; } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu( string menuName ) { } }
}
