// Stand-in for Unity's Application, Time, PlayerPrefs and Debug (not Unity's code). The persistent
// data folder comes from the host (EngineHost.Reset), else UNITY_PERSISTENT_DATA_PATH, else a
// folder under the user's local application data. Quit ends the host's frame loop after the frame.
// The platform is a desktop player unless the host sets another (EngineHost.SetPlatform).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		internal static string dataFolder;

		public static string persistentDataPath
		{
			get
			{
				if (dataFolder == null)
				{
					dataFolder = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
					if (string.IsNullOrEmpty(dataFolder))
						dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Succulents");
					Directory.CreateDirectory(dataFolder);
				}
				return dataFolder;
			}
		}

		public static void Quit() { EngineHost.quitRequested = true; }

		public static RuntimePlatform platform { get; internal set; }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Time
	{
		static float step = 1f / 60f;
		static float scale = 1f;
		internal static float levelLoadTime;

		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static float deltaTime { get { return step * scale; } }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static int frameCount { get; private set; }

		internal static void Advance(float s)
		{
			step = s;
			time += s * scale;
			frameCount++;
		}

		internal static void Reset()
		{
			step = 1f / 60f;
			scale = 1f;
			time = levelLoadTime = 0f;
			frameCount = 0;
		}
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		/// <summary>
		/// In this stub, prefs are kept as JSON in the persistent data folder and loaded on first
		/// use. Unity's PlayerPrefs keep them in a platform store outside that folder, such as the
		/// registry on Windows.
		/// </summary>
		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Reload()
		{
			store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
		}

		static Store S { get { if (store == null) Reload(); return store; } }

		public static int GetInt(string key, int defaultValue = 0) { int v; return S.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { S.ints[key] = value; }
		public static string GetString(string key, string defaultValue = "") { string v; return S.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { S.strings[key] = value; }
		public static void DeleteAll() { store = new Store(); }
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(S)); }
	}

	public static class Debug
	{
		static void Write(string line)
		{
			EngineHost.log.Add(line);
			if (EngineHost.echoLog) Console.WriteLine(line);
		}

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception exception) { Write("Exception: " + exception); }
	}
}
