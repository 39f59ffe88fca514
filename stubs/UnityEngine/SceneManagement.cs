// Stand-in for Unity's SceneManager (not Unity's code). The build list is read from
// ProjectSettings/EditorBuildSettings.asset; a load happens at the end of the frame: objects not
// kept by DontDestroyOnLoad are destroyed, then sceneLoaded lets the host build the new scene.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal Scene(string name, int buildIndex)
		{
			this.name = name;
			this.buildIndex = buildIndex;
		}
		public string name { get; }
		public int buildIndex { get; }
	}

	public static class SceneManager
	{
		static List<string> scenes;
		static Scene active = new Scene("", -1);
		static int pending = -1;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		static List<string> buildList
		{
			get
			{
				if (scenes == null)
				{
					scenes = new List<string>();
					string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "EditorBuildSettings.asset"));
					for (int i = 1; i < lines.Length; i++)
					{
						string line = lines[i].Trim();
						if (line.StartsWith("path:") && lines[i - 1].Trim().EndsWith("enabled: 1"))
							scenes.Add(Path.GetFileNameWithoutExtension(line.Substring(5).Trim()));
					}
				}
				return scenes;
			}
		}

		internal static void Reset()
		{
			active = new Scene("", -1);
			pending = -1;
			sceneLoaded = null;
		}

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(int sceneBuildIndex)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= buildList.Count) Debug.LogError("Scene with build index " + sceneBuildIndex + " is not in the build list");
			else pending = sceneBuildIndex;
		}

		public static void LoadScene(string sceneName)
		{
			// Only a bare scene name from the build list matches here, unlike Unity, which also
			// accepts the scene's path.
			int index = buildList.IndexOf(sceneName);
			if (index < 0) Debug.LogError("Scene '" + sceneName + "' is not in the build list");
			else pending = index;
		}

		internal static void LoadPending()
		{
			if (pending < 0) return;
			int index = pending;
			pending = -1;
			foreach (GameObject go in Engine.all.ToArray())
				if (go.IsLive && go.transform.parent == null && !go.persistent) Engine.DestroyNow(go);
			active = new Scene(buildList[index], index);
			Time.levelLoadTime = Time.time;
			EngineHost.Build(() =>
			{
				if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
			});
		}
	}
}
