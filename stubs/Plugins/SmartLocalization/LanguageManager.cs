// Stand-in for SmartLocalization (the localization plug-in): a language is the key/text table shipped as
// src/Resources/Localization/<code>.json; the supported languages are the tables there; "en" loads first.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace SmartLocalization {

	public class LanguageManager : MonoBehaviour {
		const string Folder = "Localization";
		const string DefaultLanguage = "en";
		static LanguageManager _instance;
		static bool _dontDestroy;

		Dictionary<string, string> _texts = new Dictionary<string, string>();
		public string LoadedLanguage { get; private set; } = "";
		public event Action<LanguageManager> OnChangeLanguage;

		public static LanguageManager Instance {
			get {
				if( _instance == null ) {
					var go = new GameObject("LanguageManager");
					_instance = go.AddComponent<LanguageManager>();
					if( _dontDestroy ) DontDestroyOnLoad(go);
					_instance.ChangeLanguage(DefaultLanguage);
				}
				return _instance;
			}
		}
		public static bool HasInstance { get { return _instance != null; } }

		public static void SetDontDestroyOnLoad() {
			_dontDestroy = true;
			if( _instance != null ) DontDestroyOnLoad(_instance.gameObject);
		}

		static string FileOf( string code ) { return Path.Combine(UnityEngine.Resources.Root, Folder, code + ".json"); }

		public List<string> GetSupportedLanguages() {
			var dir = Path.Combine(UnityEngine.Resources.Root, Folder);
			return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.json").Select(Path.GetFileNameWithoutExtension).OrderBy(c => c).ToList() : new List<string>();
		}
		public bool IsLanguageSupported( string languageCode ) { return !string.IsNullOrEmpty(languageCode) && File.Exists(FileOf(languageCode)); }

		/// <summary> The device language's code when a table exists for it, else an empty string. </summary>
		public string GetSupportedSystemLanguageCode() {
			var code = Application.systemLanguage == SystemLanguage.Russian ? "ru" : Application.systemLanguage == SystemLanguage.English ? "en" : "";
			return IsLanguageSupported(code) ? code : "";
		}

		public void ChangeLanguage( string languageCode ) {
			if( !IsLanguageSupported(languageCode) ) {
				Debug.LogError("LanguageManager: language " + languageCode + " is not supported");
				return;
			}
			_texts = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FileOf(languageCode)));
			LoadedLanguage = languageCode;
			OnChangeLanguage?.Invoke(this);
		}

		/// <summary> The text for the key in the loaded language, or null when it has none. </summary>
		public string GetTextValue( string key ) {
			return key != null && _texts.TryGetValue(key, out var text) ? text : null;
		}
		public bool HasKey( string key ) { return key != null && _texts.ContainsKey(key); }
	}
}
