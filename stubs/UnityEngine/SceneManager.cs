// Stand-in for Unity's scene loading. Scenes are not written: the host registers, per build index,
// what each scene holds, as the build settings would.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		public int buildIndex { get; internal set; }
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		private static readonly Dictionary<int, KeyValuePair<string, Action>> _scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		private static readonly List<KeyValuePair<int, AsyncOperation>> _pending = new List<KeyValuePair<int, AsyncOperation>>();
		private static Scene _active = new Scene { buildIndex = -1, name = "" };

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		// What the build settings hold: the scene at this index, and what builds its objects.
		public static void RegisterScene(int buildIndex, string name, Action build)
		{
			_scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
		}

		public static Scene GetActiveScene()
		{
			return _active;
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			KeyValuePair<string, Action> scene;
			if (!_scenes.TryGetValue(sceneBuildIndex, out scene))
				throw new ArgumentException("Scene with build index " + sceneBuildIndex + " is not in the build settings");

			Scene previous = _active;
			foreach (GameObject go in Engine.gameObjects.ToArray())
			{
				if (go.sceneIndex == previous.buildIndex && go.sceneIndex >= 0)
					go.DestroyNow();
			}
			if (previous.buildIndex >= 0 && sceneUnloaded != null)
				sceneUnloaded(previous);

			_active = new Scene { buildIndex = sceneBuildIndex, name = scene.Key };
			scene.Value();
			if (activeSceneChanged != null)
				activeSceneChanged(previous, _active);
			if (sceneLoaded != null)
				sceneLoaded(_active, LoadSceneMode.Single);
		}

		// The scene is loaded at the start of a later frame, and the operation is done then.
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			AsyncOperation operation = new AsyncOperation();
			_pending.Add(new KeyValuePair<int, AsyncOperation>(sceneBuildIndex, operation));
			return operation;
		}

		internal static void ProcessPending()
		{
			if (_pending.Count == 0)
				return;
			KeyValuePair<int, AsyncOperation>[] pending = _pending.ToArray();
			_pending.Clear();
			foreach (KeyValuePair<int, AsyncOperation> load in pending)
			{
				LoadScene(load.Key);
				load.Value.isDone = true;
			}
		}
	}
}
