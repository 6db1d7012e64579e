// Stand-in for Unity's Application, PlayerPrefs, SystemInfo, Screen and Debug (engine not available here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
	public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Indonesian, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Thai }

	public static class Application
	{
		static string dataPathCache;
		public static bool isQuitting;
		public static int targetFrameRate = -1;
		/// <summary>
		/// This stub always reports LinuxPlayer, while Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

		public static string dataPath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("GAME_ASSETS_PATH");
				if (!string.IsNullOrEmpty(env)) return Path.GetFullPath(env);
				if (dataPathCache != null) return dataPathCache;
				// Unity sets dataPath per platform, while this stub takes it from GAME_ASSETS_PATH
				// or climbs up to a folder whose Assets folder holds StreamingAssets.
				for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets")))
						return dataPathCache = Path.Combine(d.FullName, "Assets");
				return dataPathCache = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
			}
		}

		public static string persistentDataPath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				// Here the folder is a relative "save" folder unless PERSISTENT_DATA_PATH is set,
				// and it is created on every read; Unity gives a per-application folder.
				string p = Path.GetFullPath(string.IsNullOrEmpty(env) ? "save" : env);
				Directory.CreateDirectory(p);
				return p;
			}
		}

		/// <summary>
		/// This stub only prints the URL, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
		/// <summary>
		/// This stub only sets a flag and prints, while Unity ends the player.
		/// </summary>
		public static void Quit() { isQuitting = true; Console.WriteLine("Quit"); }

		// A blank 1x1 PNG; the stand-in draws nothing.
		static readonly byte[] blankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGP4DwQACfsD/fteaysAAAAASUVORK5CYII=");
		public static void CaptureScreenshot(string filename) => File.WriteAllBytes(Path.Combine(persistentDataPath, filename), blankPng);
	}

	public static class PlayerPrefs
	{
		static string loadedFrom;
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, object> Values
		{
			get
			{
				string f = FilePath;
				if (f != loadedFrom) Reload(f);
				return values;
			}
		}

		static void Reload(string f)
		{
			loadedFrom = f;
			values.Clear();
			if (!File.Exists(f)) return;
			foreach (string line in File.ReadAllLines(f))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string v = Unescape(p[2]);
				values[Unescape(p[0])] = p[1] == "I" ? int.Parse(v) : v;
			}
		}

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Values)
				sb.Append(Escape(kv.Key)).Append(kv.Value is int ? "\tI\t" : "\tS\t").Append(Escape(kv.Value.ToString())).Append('\n');
			File.WriteAllText(loadedFrom, sb.ToString());
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		static T Get<T>(string key, T def) => Values.TryGetValue(key, out var v) && v is T t ? t : def;
		/// <summary>
		/// Every Set, and every DeleteKey that removes a key, rewrites the file at once here, while
		/// Unity writes to disk on Save or on quit.
		/// </summary>
		static void Set(string key, object v) { Values[key] = v; Save(); }

		public static int GetInt(string key, int def = 0) => Get(key, def);
		public static string GetString(string key, string def = "") => Get(key, def);
		public static void SetInt(string key, int v) => Set(key, v);
		public static void SetString(string key, string v) => Set(key, v ?? "");
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
	}

	public static class SystemInfo
	{
		static string idFolder, id;
		public static string deviceUniqueIdentifier
		{
			get
			{
				string folder = Application.persistentDataPath;
				if (folder == idFolder) return id;
				string f = Path.Combine(folder, "device_id.txt");
				id = File.Exists(f) ? File.ReadAllText(f).Trim() : null;
				// A random GUID is stored in the save folder here, while Unity derives the
				// identifier from the device.
				if (string.IsNullOrEmpty(id)) { id = Guid.NewGuid().ToString("N"); File.WriteAllText(f, id); }
				idFolder = folder;
				return id;
			}
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static int sleepTimeout;
		/// <summary>
		/// The fullscreen flag is ignored here, and the width and height stay 1280x720 until this
		/// is called, while Unity reports the real window size.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Debug
	{
		public static bool developerConsoleVisible { get; set; }
		/// <summary>
		/// This is always false here, while Unity returns true in the editor and in development
		/// builds.
		/// </summary>
		public static bool isDebugBuild => false;
	}
}
