// Stand-in for the game engine: Application (scene loading), AsyncOperation and PlayerPrefs (saved to a text file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal bool additive;
		internal int frames;
		public float progress;
		public bool isDone;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// Fixed at false here, whereas Unity reports whether the game runs in the editor or in a
		/// web player.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }

		public static void LoadLevel(string name) { Player.pendingLoad = name; }

		public static void LoadLevel(int index) { LoadLevel(Player.SceneName(index)); }

		public static AsyncOperation LoadLevelAsync(string name) { return Async(name, false); }

		public static AsyncOperation LoadLevelAsync(int index) { return Async(Player.SceneName(index), false); }

		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Async(name, true); }

		public static AsyncOperation LoadLevelAdditiveAsync(int index) { return Async(Player.SceneName(index), true); }

		static AsyncOperation Async(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			op.scene = name;
			op.additive = additive;
			Player.asyncLoads.Add(op);
			return op;
		}

		/// <summary>
		/// Does nothing here, while Unity closes the player (though not in the editor).
		/// </summary>
		public static void Quit() { }
	}

	/// <summary>
	/// Entries live in a text file, named by the PLAYERPREFS_FILE environment variable or else
	/// playerprefs.txt, and are written only by Save, unlike Unity, which uses the platform's own
	/// store and also saves on quit.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;

		static string Path
		{
			get { string p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); return string.IsNullOrEmpty(p) ? "playerprefs.txt" : p; }
		}

		internal static void Reload() { data = null; }

		// One entry a line: key, type (i, f or s) and value, tab separated; tabs, newlines and backslashes escaped.
		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				if (!File.Exists(Path)) return data;
				foreach (string line in File.ReadAllLines(Path)) {
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string k = Unescape(p[0]), v = Unescape(p[2]);
					if (p[1] == "i") data[k] = int.Parse(v, CultureInfo.InvariantCulture);
					else if (p[1] == "f") data[k] = float.Parse(v, CultureInfo.InvariantCulture);
					else data[k] = v;
				}
				return data;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
				b.Append(c);
			}
			return b.ToString();
		}

		static T Get<T>(string key, T def)
		{
			object v;
			return Data.TryGetValue(key, out v) && v is T ? (T)v : def;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Data[key] = value; }
		public static void SetFloat(string key, float value) { Data[key] = value; }
		public static void SetString(string key, string value) { Data[key] = value ?? ""; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { Data.Remove(key); }
		public static void DeleteAll() { Data.Clear(); }

		public static void Save()
		{
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> p in Data) {
				string t = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				string v = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				b.Append(Escape(p.Key)).Append('\t').Append(t).Append('\t').Append(Escape(v)).Append('\n');
			}
			string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path));
			if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(Path, b.ToString());
		}
	}
}
