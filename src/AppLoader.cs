using Project;
using UnityEngine;

/// <summary> Загружает основные сцены при старте приложения </summary>
public class AppLoader : MonoBehaviour
{
	/// <summary> Сцены </summary>
	[SerializeField]
	private string[] scenesToPreload;

	/// <summary>
	/// Preloads the listed scenes once, when the first scene starts.
	/// </summary>
	private void Start() {

		SceneLoader.LoadScenes( scenesToPreload );
	}
}
