// A plain stand-in for the Unity engine's static services, written for this project.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool pointerDown, pointerWasDown;
		public static bool multiTouchEnabled = true;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked in this stub, so any other button always reads false; Unity
		/// also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && pointerDown && !pointerWasDown; }
		public static bool GetMouseButton(int button) { return button == 0 && pointerDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !pointerDown && pointerWasDown; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	// Kept in a plain text file, one "key<TAB>value" a line, so that progress lasts between starts.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
		}

		internal static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = Unescape(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}

		internal static void Forget() { values = null; }

		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static void Set(string key, string value)
		{
			Values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + Escape(pair.Value));
			File.WriteAllLines(FilePath, lines);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string s;
			int value;
			return Values.TryGetValue(key, out s) && int.TryParse(s, out value) ? value : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static string GetString(string key, string defaultValue)
		{
			string s;
			return Values.TryGetValue(key, out s) ? s : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		/// <summary>
		/// This stub only prints the URL to the console, while Unity opens it in the system's
		/// browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			// This stub first looks for Resources/path.txt beside the running program and returns
			// it as a TextAsset, then its in-memory assets; Unity loads from assets built into the
			// player.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Load(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}
}
