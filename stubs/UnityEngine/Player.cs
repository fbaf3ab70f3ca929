// Stands in for the player's services: Time, Application, Screen, Debug, PlayerPrefs, and
// UnityEngine.SceneManagement.SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float time => (float)Engine.time;
		public static float timeScale = 1;
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Path.GetTempPath(), "unity-data");
		// Settable here: the start and the tests choose the folder.
		public static string persistentDataPath
		{
			get => dataPath;
			set { dataPath = value; PlayerPrefs.cache = null; }
		}
		public static void LoadLevel(string name) => Engine.RequestLoad(name, null);
		public static AsyncOperation LoadLevelAsync(string name) { var op = new AsyncOperation(); Engine.RequestLoad(name, op); return op; }
		/// <summary>
		/// This stub only prints the address to the console, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
		public static void Quit()
		{
			foreach (var g in Engine.AllObjects())
				foreach (var c in g.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && g.activeInHierarchy) Engine.Call(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
			Engine.QuitRequested = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed at 1280 by 720, where Unity reports the real size of the window.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Debug
	{
		static void Write(string level, object message) =>
			Console.WriteLine(level + ": " + (message?.ToString() ?? "Null").Replace("\r", "").Replace("\n", " | "));
		public static void Log(object message) => Write("Log", message);
		public static void LogWarning(object message) => Write("Warning", message);
		public static void LogError(object message) => Write("Error", message);
		/// <summary>
		/// Both draw methods do nothing here, where Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float duration = 0) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c, float duration = 0) { }
	}

	// Kept in PlayerPrefs.txt under persistentDataPath, one "key<TAB>int<TAB>value" a line, written on every change.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> cache;
		static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static Dictionary<string, int> Prefs
		{
			get
			{
				if (cache != null) return cache;
				cache = new Dictionary<string, int>();
				if (System.IO.File.Exists(File))
					foreach (var line in System.IO.File.ReadAllLines(File))
					{
						var p = line.Split('\t', 3);
						if (p.Length == 3 && p[1] == "int") cache[p[0]] = int.Parse(p[2]);
					}
				return cache;
			}
		}
		public static void Save()
		{
			if (cache == null) return;
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllLines(File, cache.Select(p => p.Key + "\tint\t" + p.Value));
		}
		public static int GetInt(string key, int def = 0) => Prefs.TryGetValue(key, out var v) ? v : def;
		public static void SetInt(string key, int v) { Prefs[key] = v; Save(); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string name) => Engine.RequestLoad(name, null);
	}
}
