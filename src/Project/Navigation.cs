/*
 * NavigationInfo assets describe a scene to open and its loader scene. Their flags cover parental
 * permission, quitting on Back, whether the destination is active, and whether Back may return to
 * it. NavigationHistory is a fixed-size History of these assets with a default item.
 */
using Project.Collections;
using UnityEngine;

namespace Project
{
	public class NavigationInfo : ScriptableObject
	{
		[Tooltip("Название сцены")]
		public string sceneName;
		[Tooltip("Название сцены загрузчика")]
		public string loaderSceneName;
		[Tooltip("Требуется ли родительское разрешение на переход")]
		public bool parentalPermissionRequired;
		[Tooltip("Выйти из приложения если на данной сцене нажали Back")]
		public bool quitIfNavigateBack;
		[Tooltip("Возможность перехода")]
		public bool active = true;
		[Tooltip("Доступен ли возврат на данную сцену")]
		public bool backNavigationAllowed = true;
	}
	
	/// <summary>
	/// Represents a history of navigation in a platformed game
	/// </summary>
	public class NavigationHistory : History<NavigationInfo>
	{
		public NavigationHistory(int size, NavigationInfo defaultItem) : base(size, defaultItem)
		{
		}
	}
}
