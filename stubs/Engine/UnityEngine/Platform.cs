// Stand-in for Unity's platform services: Application, Screen, Time, Debug, PlayerPrefs, Resources, SystemInfo, QualitySettings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork, ReachableViaLocalAreaNetwork = 2 }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static partial class Application
	{
		internal static string level = ""; internal static int levelIndex = -1; internal static bool quit;
		// Build order of the levels, for LoadLevel(int); the player may set it.
		public static string[] levels = new string[0];
		public static readonly List<string> openedUrls = new List<string>(), screenshots = new List<string>();
		static string root;
		public static string rootPath
		{
			get
			{
				if (root != null) return root;
				string env = Environment.GetEnvironmentVariable("GAME_ROOT");
				if (!string.IsNullOrEmpty(env)) return root = Path.GetFullPath(env);
				for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
					if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return root = d.FullName;
				return root = Directory.GetCurrentDirectory();
			}
		}
		/// <summary>
		/// Always reports Android, whatever machine runs the code, where Unity reports the real
		/// platform.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isPlaying => true;
		public static bool isLoadingLevel => World.pendingLevel != null;
		public static string loadedLevelName => level;
		public static string persistentDataPath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				string p = string.IsNullOrEmpty(env) ? Path.Combine(rootPath, ".data") : Path.GetFullPath(env);
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static string streamingAssetsPath => Path.Combine(rootPath, "Assets", "StreamingAssets");
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = 30;
		public static void LoadLevel(string name) { if (World.pendingLevel == null) World.pendingLevel = name; }
		/// <summary>
		/// An index outside levels becomes the name "level" plus the index, e.g. 4 gives "level4",
		/// where Unity logs an error and loads nothing.
		/// </summary>
		public static void LoadLevel(int index) => LoadLevel(index >= 0 && index < levels.Length ? levels[index] : "level" + index);
		/// <summary>
		/// Only records and logs the address and opens nothing, unlike Unity, which hands it to the
		/// system browser.
		/// </summary>
		public static void OpenURL(string url) { openedUrls.Add(url); EngineHost.Log("openurl: " + url); }
		public static void CaptureScreenshot(string file) => CaptureScreenshot(file, 1);
		/// <summary>
		/// Records and logs the file name and writes no image, and the size argument is ignored,
		/// where Unity saves a PNG scaled by that factor.
		/// </summary>
		public static void CaptureScreenshot(string file, int size) { screenshots.Add(file); EngineHost.Log("screenshot: " + file); }
		/// <summary>
		/// Broadcasts OnApplicationQuit, saves prefs and logs, but the process keeps running,
		/// unlike a Unity player, which closes.
		/// </summary>
		public static void Quit()
		{
			if (quit) return;
			quit = true;
			World.Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
			EngineHost.Log("quit");
		}
		public static bool isQuitting => quit;
		// Sends OnApplicationPause to every script, as Android does when the app leaves or returns to the front.
		public static void Pause(bool paused) => World.Broadcast("OnApplicationPause", paused);
	}

	public static partial class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static float dpi => 320;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	public static partial class Time
	{
		internal static float now, real, levelStart, dt = 1f / 30f; internal static bool inFixed; static int frames;
		public const float FrameTime = 1f / 30f;
		public static float timeScale { get; set; } = 1;
		public static float deltaTime => inFixed ? fixedDeltaTime : dt;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time => now;
		public static float timeSinceLevelLoad => now - levelStart;
		/// <summary>
		/// Grows by a fixed FrameTime per frame, not by wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup => real;
		internal static void Advance() { dt = FrameTime * timeScale; now += dt; real += FrameTime; frames++; }
		// The clock runs on for the whole process, as Unity's does: a new run starts a level, not the time.
		internal static void Reset() { levelStart = now; timeScale = 1; dt = FrameTime; }
	}

	public static partial class Debug
	{
		public static void Log(object m) => EngineHost.Log(m?.ToString() ?? "Null");
		public static void Log(object m, Object ctx) => Log(m);
		public static void LogWarning(object m) => EngineHost.Log("warning: " + m);
		public static void LogWarning(object m, Object ctx) => LogWarning(m);
		public static void LogError(object m) => EngineHost.Log("error: " + m);
		public static void LogError(object m, Object ctx) => LogError(m);
		public static void LogException(Exception e)
		{
			string[] st = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).ToArray();
			string at = st.FirstOrDefault(l => !l.StartsWith("at System.")) ?? st[0], line = "exception: " + e.GetType().Name + ": " + e.Message.Split('\n')[0].Trim() + (string.IsNullOrEmpty(at) ? "" : " " + at);
			if (told.Add(line)) EngineHost.Log(line);
		}
		// The same exception is told once, as a collapsed console would.
		internal static readonly HashSet<string> told = new HashSet<string>();
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
	}

	// Saved as lines "type<TAB>key<TAB>value" in persistentDataPath/prefs.txt, written at the end of each frame that changed them.
	public static partial class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static bool dirty;
		static string File => Path.Combine(Application.persistentDataPath, "prefs.txt");
		static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unesc(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
				if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
				else b.Append(s[i]);
			return b.ToString();
		}
		internal static Dictionary<string, object> All
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (System.IO.File.Exists(File))
					foreach (string line in System.IO.File.ReadAllLines(File))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string k = Unesc(p[1]), v = Unesc(p[2]);
						values[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return values;
			}
		}
		static void Set(string k, object v) { All[k] = v; dirty = true; }
		public static void SetInt(string k, int v) => Set(k, v);
		public static void SetFloat(string k, float v) => Set(k, v);
		public static void SetString(string k, string v) => Set(k, v ?? "");
		public static int GetInt(string k, int d = 0) => All.TryGetValue(k, out object v) && v is int i ? i : d;
		public static float GetFloat(string k, float d = 0) => All.TryGetValue(k, out object v) && v is float f ? f : d;
		public static string GetString(string k, string d = "") => All.TryGetValue(k, out object v) && v is string s ? s : d;
		public static bool HasKey(string k) => All.ContainsKey(k);
		public static void DeleteKey(string k) { if (All.Remove(k)) dirty = true; }
		public static void DeleteAll() { All.Clear(); dirty = true; }
		public static void Save()
		{
			if (!dirty || values == null) return;
			dirty = false;
			System.IO.File.WriteAllLines(File, values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Esc(kv.Key) + "\t" +
				Esc(kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}
		internal static void Reset() { values = null; dirty = false; }
	}

	public static partial class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static string Dir => Path.Combine(Application.rootPath, "Assets", "Resources");
		static readonly string[] textExt = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml" };
		static readonly string[] imageExt = { ".png", ".jpg", ".jpeg" };
		public static Object Load(string path) => Load(path, null);
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type type)
		{
			if (path == null) return null;
			string key = path + "|" + type?.Name;
			if (cache.TryGetValue(key, out Object o) && !Object.Dead(o)) return o;
			o = Read(path, type);
			if (o != null) cache[key] = o;
			return o;
		}

		// Missing art: a blank texture, of the size the host gives for that path (the art's size), else 2x2.
		static int blankSize(string path) => EngineHost.ArtSize?.Invoke(path) ?? 2;

		static Object Read(string path, Type type)
		{
			string name = Path.GetFileName(path);
			string file = null, dir = Path.GetDirectoryName(Path.Combine(Dir, path));
			if (Directory.Exists(dir)) file = Directory.GetFiles(dir, name + ".*").FirstOrDefault(f => !f.EndsWith(".meta"));
			// Where Unity's Load gives null for a missing asset, here a texture request gives a
			// blank Texture2D, a GameObject request gives an empty template, and other
			// non-component concrete types give a blank new instance.
			if (file == null)
			{
				if (type == null || type == typeof(Object) || type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(blankSize(path), blankSize(path)) { name = path };
				if (type == typeof(GameObject)) return GameObject.Template(name);
				if (typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
				Object blank = (Object)Activator.CreateInstance(type, true);
				blank.name = name;
				return blank;
			}
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Object r;
			if (textExt.Contains(ext)) r = new TextAsset(File.ReadAllBytes(file));
			else if (imageExt.Contains(ext)) { Texture2D t = new Texture2D(2, 2); t.LoadImage(File.ReadAllBytes(file)); r = t; }
			else if (ext == ".guiskin") r = GUISkin.FromFile(file);
			else if (ext == ".ttf" || ext == ".otf" || ext == ".fontsettings") r = new Font(name);
			else if (ext == ".wav" || ext == ".mp3" || ext == ".ogg") r = new AudioClip();
			else if (ext == ".mat") r = new Material((Shader)null);
			else if (ext == ".prefab") r = GameObject.Template(name);
			else r = new TextAsset(File.ReadAllBytes(file));
			r.name = name;
			if (type != null && !type.IsInstanceOfType(r))
			{
				// A file of the wrong type still gives a blank texture when a texture was asked
				// for, where Unity returns null.
				if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(blankSize(path), blankSize(path)) { name = path };
				return null;
			}
			return r;
		}
	}

	public static partial class SystemInfo
	{
		public static int systemMemorySize => 2048;
		public static int processorCount => Environment.ProcessorCount;
		public static string deviceUniqueIdentifier => "0123456789abcdef";
		public static string deviceName => "android";
	}

	public static partial class QualitySettings
	{
		static int level = 2;
		public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		/// <summary>
		/// Only stores the index, which nothing here reads; Unity applies that level's settings.
		/// </summary>
		public static void SetQualityLevel(int i) => level = i;
		public static void SetQualityLevel(int i, bool applyExpensive) => level = i;
	}

	public static partial class iPhoneSettings
	{
		public static iPhoneNetworkReachability internetReachability => iPhoneNetworkReachability.ReachableViaLocalAreaNetwork;
	}
}
