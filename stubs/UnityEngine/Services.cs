// Stand-in for the Unity engine (not Unity itself): time, screen, log, application, saved
// preferences, resources and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; } = Engine.Step;

		public static float time { get; internal set; }

		public static float timeScale = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are fixed at 1920 by 1080 here, while Unity gives the current window's
		/// size in pixels.
		/// </summary>
		public static int width { get { return 1920; } }

		public static int height { get { return 1080; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }

		public static void LogError(object message) { Engine.Print("error: " + message); }

		/// <summary>
		/// DrawLine and DrawRay draw nothing in this stub; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		public static void Quit()
		{
			Engine.Print("quit");
			Engine.QuitRequested = true;
		}

		/// <summary>
		/// The address is only printed here, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("open url \"" + url + "\""); }
	}

	// Kept in a file (when File is set) so that progress lasts from one run to the next.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;
		static bool dirty;

		public static string File
		{
			get { return file; }
			set
			{
				file = value;
				values.Clear();
				if (file == null || !System.IO.File.Exists(file)) return;
				foreach (string line in System.IO.File.ReadAllLines(file))
				{
					string[] p = line.Split('\t');
					if (p.Length < 3) continue;
					string v = string.Join("\t", p.Skip(2));
					if (p[0] == "i") values[p[1]] = int.Parse(v, CultureInfo.InvariantCulture);
					else if (p[0] == "f") values[p[1]] = float.Parse(v, CultureInfo.InvariantCulture);
					else values[p[1]] = v;
				}
			}
		}

		internal static void Clear()
		{
			values.Clear();
			file = null;
			dirty = false;
		}

		internal static void Flush()
		{
			if (!dirty || file == null) return;
			dirty = false;
			string dir = Path.GetDirectoryName(Path.GetFullPath(file));
			Directory.CreateDirectory(dir);
			System.IO.File.WriteAllLines(file, values.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			dirty = true;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }

		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }

		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

		public static void SetInt(string key, int value) { Set(key, value); }

		public static void SetFloat(string key, float value) { Set(key, value); }

		public static void SetString(string key, string value) { Set(key, value); }

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			values.Remove(key);
			dirty = true;
		}

		public static void DeleteAll()
		{
			values.Clear();
			dirty = true;
		}

		public static void Save() { Flush(); }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Engine.Resource(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public sealed class Sprite : Object { }

	public sealed class Material : Object
	{
		public Color color = Color.white;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The scene ends at the end of the frame; statics live on.
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}
