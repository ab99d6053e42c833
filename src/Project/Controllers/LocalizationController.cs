/*
 * Keeps the localization manager alive across scene loads. On Start it restores the language saved
 * in PlayerPrefs, or uses the supported system language when none is saved. ChangeLanguage
 * switches languages and tells listeners through a LocalizationChangedEvent.
 */
using UnityEngine;
using SmartLocalization;
using Project.Events;

namespace Project.Controllers
{
	public class LocalizationController : MonoBehaviour
	{
		void Awake ()
		{
			LanguageManager.SetDontDestroyOnLoad();
		}
			
		void Start ()
		{
			var code = PlayerPrefs.GetString("LocalizationController_languageCode", string.Empty);
			if (string.IsNullOrEmpty(code))
			{
				code = LanguageManager.Instance.GetSupportedSystemLanguageCode();
			}
			ChangeLanguage(code, false);
		}

		public static string GetNextLanguageName()
		{
			return LanguageManager.Instance.GetTextValue("NEXT_LANGUAGE_NAME");
		}

		public static bool ChangeNext(bool saveIfSuccess)
		{
			// The next language's code is itself a localized text, read from the language
			// currently loaded.
			return ChangeLanguage(LanguageManager.Instance.GetTextValue("NEXT_LANGUAGE"), saveIfSuccess);
		}

		public static bool ChangeLanguage(string languageCode, bool saveIfSuccess)
		{
			// An empty or unsupported code falls back to "en". In that case the method returns
			// false even if it switched to English. Asking for the language already loaded also
			// returns false and changes nothing.
			var supported = !string.IsNullOrEmpty(languageCode) && LanguageManager.Instance.IsLanguageSupported(languageCode);
			if (!supported)
			{
				languageCode = "en";
			}

			if (languageCode == LanguageManager.Instance.LoadedLanguage)
			{
				return false;
			}

			LanguageManager.Instance.ChangeLanguage(languageCode);
			if (saveIfSuccess)
			{
				PlayerPrefs.SetString("LocalizationController_languageCode", languageCode);
			}

			Notification<LocalizationChangedEvent>.Notify(new LocalizationChangedEvent(EventSpecial.NONE));

			return supported;
		}

		public static string GetText(string value)
		{
			var text = LanguageManager.Instance.GetTextValue(value); 
			// If the lookup gives null, the key itself is shown.
			return text ?? value;			
		}
	}
}
