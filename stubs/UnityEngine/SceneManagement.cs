// Stand-in for the Unity engine's scene manager. Scenes are not files here: the host registers
// each one in build order with the code that builds its objects. A load replaces the current
// scene's objects at the start of the next frame; an asynchronous one waits while its activation
// is held.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation
	{
		internal int _buildIndex;
		public bool allowSceneActivation = true;

		public bool isDone { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single
	}

	public struct Scene
	{
		public string name { get; internal set; }

		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		static List<Tuple<string, Action>> __buildSettings = new List<Tuple<string, Action>> ();
		static List<AsyncOperation> __loading = new List<AsyncOperation> ();
		static Scene __activeScene = new Scene { name = string.Empty, buildIndex = -1 };

		/// <summary>
		/// The active scene, and the one being loaded.
		/// </summary>
		public static int sceneCount { get { return __loading.Count > 0 ? 2 : 1; } }

		public static int sceneCountInBuildSettings { get { return __buildSettings.Count; } }

		public static Scene GetActiveScene ()
		{
			return __activeScene;
		}

		/// <summary>
		/// Host side: registers a scene in build order with the code that builds it.
		/// </summary>
		public static void AddToBuildSettings (string sceneName, Action build)
		{
			__buildSettings.Add (Tuple.Create (sceneName, build));
		}

		public static void LoadScene (string sceneName)
		{
			LoadSceneAsync (sceneName);
		}

		public static void LoadScene (int sceneBuildIndex)
		{
			LoadSceneAsync (sceneBuildIndex);
		}

		public static AsyncOperation LoadSceneAsync (string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			return LoadSceneAsync (__buildSettings.FindIndex (s => s.Item1 == sceneName), mode);
		}

		public static AsyncOperation LoadSceneAsync (int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
		{
			AsyncOperation operation = new AsyncOperation { _buildIndex = sceneBuildIndex };
			__loading.Add (operation);
			return operation;
		}

		/// <summary>
		/// Host side: forgets the loads in progress.
		/// </summary>
		public static void CancelLoads ()
		{
			__loading.Clear ();
		}

		internal static void ActivateLoadedScene ()
		{
			if (__loading.Count == 0 || !__loading [0].allowSceneActivation)
				return;
			AsyncOperation operation = __loading [0];
			__loading.RemoveAt (0);
			Engine.Clear ();
			__activeScene = new Scene { name = __buildSettings [operation._buildIndex].Item1, buildIndex = operation._buildIndex };
			__buildSettings [operation._buildIndex].Item2 ();
			operation.isDone = true;
		}
	}
}
