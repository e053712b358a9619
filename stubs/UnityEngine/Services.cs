// Stand-in of the Unity engine (UnityEngine) for running the game's scripts outside Unity: time, input, app, log, saves, files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>Frame time: a fixed 1/30 s step scaled by timeScale.</summary>
	public static class Time
	{
		public static float time { get { return (float)EngineHost.time; } }
		public static float deltaTime { get; internal set; } = (float)EngineHost.StepLength;
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// A fixed host step here, where Unity measures the real time since the last frame.
		/// </summary>
		public static float unscaledDeltaTime { get { return (float)EngineHost.StepLength; } }
	}

	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	/// <summary>Keys and the mouse, set by the host; presses show on the next frame.</summary>
	public static class Input
	{
		static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static bool held, wentDown, wentUp, isDown, isUp;
		public static Vector3 mousePosition { get; private set; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked in this stub, so any other button always gives false, unlike
		/// Unity, which also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && isDown; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && isUp; }

		/// <summary>Stand-in: GetKeyDown(key) is true during the next frame.</summary>
		public static void PressKey(KeyCode key) { pending.Add(key); }

		/// <summary>Stand-in: mouse button 0 held or not, at a screen position; Down/Up on the next frame when it changes.</summary>
		public static void SetMouse(bool held, Vector3 position)
		{
			mousePosition = position;
			if (held == Input.held) return;
			Input.held = held;
			if (held) wentDown = true; else wentUp = true;
		}

		internal static void BeginFrame()
		{
			HashSet<KeyCode> t = down;
			down = pending;
			pending = t;
			pending.Clear();
			isDown = wentDown; isUp = wentUp;
			wentDown = wentUp = false;
		}

		internal static void EndFrame() { down.Clear(); isDown = isUp = false; }
		internal static void Clear() { EndFrame(); pending.Clear(); held = wentDown = wentUp = false; mousePosition = Vector3.zero; }
	}

	/// <summary>A fixed 1280x720 screen.</summary>
	public static class Screen
	{
		/// <summary>
		/// A fixed size here, where Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	/// <summary>Level loads through the host's scene table (done at the end of the frame), quit, URLs.</summary>
	public static class Application
	{
		public static int loadedLevel { get { return EngineHost.loadedLevel; } }
		public static string loadedLevelName { get { return EngineHost.loadedLevelName; } }
		public static void LoadLevel(string name) { EngineHost.RequestLoad(name); }
		public static void LoadLevel(int index)
		{
			string name = EngineHost.SceneName(index);
			if (name == null) Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			else LoadLevel(name);
		}
		public static void Quit() { PlayerPrefs.Save(); EngineHost.QuitRequested = true; }
		/// <summary>
		/// Only logs the URL here, where Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { if (EngineHost.Log != null) EngineHost.Log("OpenURL: " + url); }
	}

	/// <summary>Log lines to EngineHost.Log.</summary>
	public static class Debug
	{
		static void Write(object message) { if (EngineHost.Log != null) EngineHost.Log(message == null ? "Null" : message.ToString()); }
		public static void Log(object message) { Write(message); }
		public static void LogWarning(object message) { Write(message); }
		public static void LogError(object message) { Write(message); }
		public static void LogException(Exception e)
		{
			string[] stack = (e.StackTrace ?? "").Split('\n').Where(l => !l.Contains("System.Reflection.") && !l.Contains("InvokeStub_") && !l.Contains("UnityEngine.EngineHost.")).ToArray();
			LogError(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", stack));
		}
	}

	/// <summary>Saved int/string values, kept as a JSON text file at EngineHost.PlayerPrefsPath.</summary>
	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> i { get; set; } = new Dictionary<string, int>(); public Dictionary<string, string> s { get; set; } = new Dictionary<string, string>(); }
		static Store store = new Store();
		static PlayerPrefs() { Load(); }
		public static bool HasKey(string key) { return store.i.ContainsKey(key) || store.s.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { int v; return store.i.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return store.s.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { store.s.Remove(key); store.i[key] = value; }
		public static void SetString(string key, string value) { store.i.Remove(key); store.s[key] = value ?? ""; }

		public static void Save()
		{
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(EngineHost.PlayerPrefsPath)));
				File.WriteAllText(EngineHost.PlayerPrefsPath, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
			}
			catch (Exception e) { Debug.LogError("PlayerPrefs: " + e.Message); }
		}

		internal static void Load()
		{
			store = File.Exists(EngineHost.PlayerPrefsPath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(EngineHost.PlayerPrefsPath)) : new Store();
		}
	}

	/// <summary>A text file asset.</summary>
	public class TextAsset : Object
	{
		byte[] data;
		internal TextAsset(byte[] bytes, string name) { data = bytes; this.name = name; }
		public string text { get { return WWW.Decode(data); } }
	}

	/// <summary>Resources.Load: .json files under EngineHost.ResourcesRoot as TextAssets, else the host's prefab table.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, TextAsset> cache = new Dictionary<string, TextAsset>();
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Only .json files are read here, where Unity loads any kind of asset from the
			// Resources folders.
			string file = Path.Combine(EngineHost.ResourcesRoot, path + ".json");
			TextAsset t;
			if (!cache.TryGetValue(file, out t) && File.Exists(file)) cache[file] = t = new TextAsset(File.ReadAllBytes(file), Path.GetFileName(path));
			if (t != null && systemTypeInstance.IsInstanceOfType(t)) return t;
			Object o = EngineHost.Prefab(path);
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	/// <summary>A download: an http URL reads the file under EngineHost.ServerRoot/HOST/PATH; done on the next frame.</summary>
	public class WWW : IDisposable
	{
		readonly int frame;
		readonly byte[] data;
		readonly string file;
		AssetBundle bundle;
		public string error { get; private set; }

		public WWW(string url)
		{
			frame = EngineHost.frameCount;
			Uri u = new Uri(url);
			// Reads a local file here instead of fetching over the network as Unity does; a
			// missing file becomes a 404 error.
			file = Path.Combine(EngineHost.ServerRoot, u.Host, Uri.UnescapeDataString(u.AbsolutePath).TrimStart('/'));
			if (File.Exists(file)) data = File.ReadAllBytes(file);
			else { data = new byte[0]; error = "404 Not Found"; }
		}

		/// <summary>
		/// The version is ignored in this stub, unlike Unity, which uses it to pick a cached
		/// bundle.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public bool isDone { get { return EngineHost.frameCount > frame; } }
		public string text { get { return Decode(data); } }
		public AssetBundle assetBundle { get { return error != null ? null : bundle ?? (bundle = new AssetBundle(Path.GetFileName(file))); } }
		public void Dispose() { }
		internal static string Decode(byte[] b) { return new UTF8Encoding(false).GetString(b).TrimStart('\uFEFF'); }
	}

	/// <summary>A downloaded bundle, named after its file.</summary>
	public class AssetBundle : Object
	{
		internal AssetBundle(string name) { this.name = name; }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>Unity Ads; the game only names its namespace.</summary>
	public static class Advertisement { }
}
