using System.Collections;
using System.IO;
using JalbeBex;
using Project.Controllers;
using UnityEngine;

namespace Project
{
	/// <summary>
	/// Loads scenes, through a loader scene that shows the title while the scene loads, and
	/// downloads the external scenes of the build (MGProjectBuildInfo) into the player's data.
	/// Navigation waits while anything loads.
	/// </summary>
	public static class SceneLoader
	{
		class LoadRequest : ILoadRequest
		{
			public string Title { get; set; }
			public float Progress { get; set; }
			public bool IsDone { get; set; }
			public bool HasError { get { return !string.IsNullOrEmpty(ErrorText); } }
			public string ErrorText { get; set; }
		}

		static int _loading;

		public static bool Loading
		{
			get { return _loading > 0; }
		}

		/// <summary>
		/// Loads the app's main scenes at start: the first replaces the start scene, the others are
		/// added to it.
		/// </summary>
		public static void LoadScenes(string[] names)
		{
			if (names == null || names.Length == 0)
			{
				return;
			}
			_loading++;
			MGAsyncExecutor.ProcessRequest(internalLoadScenes(names), "SceneLoader");
		}

		static IEnumerator internalLoadScenes(string[] names)
		{
			for (int i = 0; i < names.Length; i++)
			{
				yield return i == 0 ? Application.LoadLevelAsync(names[i]) : Application.LoadLevelAdditiveAsync(names[i]);
			}
			_loading--;
		}

		public static ILoadRequest LoadScene(string scene, string loaderScene)
		{
			return LoadScene(scene, loaderScene, null);
		}

		public static ILoadRequest LoadScene(string scene, string loaderScene, string title)
		{
			var request = new LoadRequest { Title = title };
			_loading++;
			MGAsyncExecutor.ProcessRequest(internalLoadScene(scene, loaderScene, request), "SceneLoader " + scene);
			return request;
		}

		static IEnumerator internalLoadScene(string scene, string loaderScene, LoadRequest request)
		{
			if (!Application.CanStreamedLevelBeLoaded(scene) || !SceneIsReady(scene))
			{
				request.ErrorText = "Scene " + scene + " can't be loaded";
			}
			else
			{
				if (!string.IsNullOrEmpty(loaderScene))
				{
					yield return Application.LoadLevelAsync(loaderScene);
					if (!string.IsNullOrEmpty(request.Title))
					{
						UIHelper.SetText(GameObject.FindGameObjectWithTag(Tags.loadingTitle), LocalizationController.GetText(request.Title));
					}
					// The loader scene is shown for a frame before the scene it waits for starts loading.
					yield return null;
				}
				var operation = Application.LoadLevelAsync(scene);
				while (!operation.isDone)
				{
					request.Progress = operation.progress;
					yield return null;
				}
				request.Progress = 1;
			}
			request.IsDone = true;
			_loading--;
		}

		static string BundlePath(string scene)
		{
			return Path.Combine(Application.persistentDataPath, "Bundles", scene + ".unity3d");
		}

		/// <summary>
		/// A scene of the build is ready; an external one once it has been downloaded.
		/// </summary>
		public static bool SceneIsReady(string scene)
		{
			return !MGProjectBuildInfo.current.SceneIsExternal(scene) || File.Exists(BundlePath(scene));
		}

		/// <summary>
		/// Downloads the scenes' bundles one after another; the first failure ends the request with
		/// its error.
		/// </summary>
		public static ILoadRequest DownloadScenes(string[] scenes)
		{
			var request = new LoadRequest();
			_loading++;
			MGAsyncExecutor.ProcessRequest(internalDownloadScenes(scenes, request), "SceneLoader download");
			return request;
		}

		static IEnumerator internalDownloadScenes(string[] scenes, LoadRequest request)
		{
			for (int i = 0; i < scenes.Length; i++)
			{
				var www = new WWW(MGProjectBuildInfo.current.GetExternalSceneUrl(scenes[i]));
				yield return www;
				if (!string.IsNullOrEmpty(www.error))
				{
					request.ErrorText = www.error;
					break;
				}
				Directory.CreateDirectory(Path.GetDirectoryName(BundlePath(scenes[i])));
				File.WriteAllBytes(BundlePath(scenes[i]), www.bytes);
				request.Progress = (float)(i + 1) / scenes.Length;
			}
			request.IsDone = true;
			_loading--;
		}
	}
}
