/*
 * Holds the app-wide settings asset: the services to start, the game list, the good a game run
 * costs, navigation targets, the first-run bonus and difficulty. The current property loads the
 * asset named "AppSettings" from Resources once and caches it.
 */
using UnityEngine;
using Project.Bonuses;

namespace Project
{
	/// <summary> Настройки приложения </summary>
	public class AppSettings : ScriptableObject
	{
		static AppSettings _current = null;
		/// <summary> Текущие настройки на сцене </summary>
		public static AppSettings current {
			get {
				if (_current == null) {
					_current = Resources.Load<AppSettings>("AppSettings");
				}
				// With no such asset, a fresh instance with default field values is created and
				// cached, so this getter never returns null.
				if(_current == null) {
					_current = ScriptableObject.CreateInstance<AppSettings>();
				}
				return _current;
			}
		}

		//-------------------------------------------------------------
		[Tooltip("Сервисы которые будут запущены после старта")]
		[Header("Инициализация")]
		public GameObject[] runServices;

		//-------------------------------------------------------------
		[Tooltip("Список игр")]
		[Header("Настройки игр")]
		public Game[] games;

		public bool allLevelsOpened;

		[Tooltip("Товар необходимый для запуска игры")]
		public Good goodRequiredForPlayGame;

		[Tooltip("Сцена загрузчика игр")]
		public string loadingScene;

		//-------------------------------------------------------------
		[Header("Настройки бонусов")]
		public BonusInfo firstRunBonus;

		//-------------------------------------------------------------
		[Header("Навигация")]
		public NavigationInfo defaultNavigation;
		public NavigationInfo mainInAppNavigation;

		//-------------------------------------------------------------
		[Header("Сложность")]
		public DifficultySettings difficulty = new DifficultySettings();
	}
}
