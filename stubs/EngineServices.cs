// Stand-in for the game engine's services (UnityEngine): time, keyboard input, the application, the log, the
// camera, colliders, meshes, saved preferences (a key=value file named by PLAYERPREFS_FILE) and resources
// (files of the build output's Resources folder). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime = 1f / 30f;
		public static float timeScale = 1f;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		static HashSet<KeyCode> released = new HashSet<KeyCode>();
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
		/// <summary>The key counts as released during the next frame.</summary>
		public static void Release(KeyCode key) { released.Add(key); }
		internal static void EndFrame() { released.Clear(); }
	}

	public static class Application
	{
		public static bool isEditor = false;
		public static bool isQuitting;
		public static string loadedLevelName = "Solar";

		public static void OpenURL(string url) { Console.WriteLine("url: " + url); }

		public static void Quit()
		{
			Console.WriteLine("quit");
			isQuitting = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }
		public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	public enum TextAlignment { Left, Center, Right }

	public class Mesh : Object { }

	public class Camera : Behaviour
	{
		public static Camera main;
		public float farClipPlane = 600f;
		public Camera() { if (main == null) main = this; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class MeshCollider : Collider { }

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		/// <summary>The file of that name, whatever its extension, in the Resources folder; null if none.</summary>
		public static T Load<T>(string path) where T : TextAsset, new()
		{
			string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new T { name = path, text = File.ReadAllText(file) };
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");

		/// <summary>True when preferences were saved before (the file exists).</summary>
		public static bool IsSaved { get { return !string.IsNullOrEmpty(file) && File.Exists(file); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null) values = IsSaved ? ReadPairs(file) : new Dictionary<string, string>();
				return values;
			}
		}

		/// <summary>The "key=value" lines of a file; also the format of the localisation stand-in's files.</summary>
		internal static Dictionary<string, string> ReadPairs(string path)
		{
			Dictionary<string, string> pairs = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(path))
			{
				int i = line.IndexOf('=');
				if (i > 0) pairs[line.Substring(0, i)] = line.Substring(i + 1);
			}
			return pairs;
		}

		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

		public static void Save()
		{
			if (!string.IsNullOrEmpty(file)) File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}
	}
}
