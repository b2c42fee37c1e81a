// The engine stand-in's own entry for the host and the tests (start a fresh world, register scene
// and prefab builders, run frames, set input and screen size), and Unity's Time, Input, Screen,
// Application, PlayerPrefs and Debug as the frame and the host set them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static event Action<string> SceneLoaded;
		public static event Action<string, LogType> Logged;

		/// <summary>A fresh world, as at the game's start: no objects, time 0, PlayerPrefs read back
		/// from persistentDataPath, and the statics of the given assemblies set back to their
		/// initial values (Unity reloads them on each start).</summary>
		public static void NewWorld(params Assembly[] gameAssemblies)
		{
			World.Clear();
			foreach (Assembly a in gameAssemblies) ResetStatics(a);
			SceneLoaded = null;
			Logged = null;
			Time.Reset();
			Input.Reset();
			Screen.width = 640; Screen.height = 960;
			Random.seed = 0;
			Application.Reset();
			Resources.Reset();
			GUI.Reset();
			Social.Reset();
			Camera.current = null;
			AudioListener.volume = 1f;
			RenderSettings.skybox = null;
			RenderSettings.ambientLight = Color.black;
			PlayerPrefs.Load();
		}

		// Unity reloads the game's code on each start; here its statics are set back to their
		// defaults and each static constructor runs again.
		static unsafe void ResetStatics(Assembly a)
		{
			foreach (Type t in a.GetTypes())
			{
				if (t.IsGenericTypeDefinition || t.IsInterface || t.IsEnum || t.Name.Contains("<") || t.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer != null) ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())();
			}
		}

		public static void RegisterScene(string name, Action build)
		{
			World.scenes[name] = build;
			if (!World.sceneOrder.Contains(name)) World.sceneOrder.Add(name);
		}

		/// <summary>A prefab: built once, outside the scene, on first use; Resources.Load(path)
		/// gives it too.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build) { World.prefabBuilders[path] = build; }

		public static GameObject Prefab(string path)
		{
			GameObject g;
			if (World.prefabs.TryGetValue(path, out g)) return g;
			Func<GameObject> build;
			if (!World.prefabBuilders.TryGetValue(path, out build)) return null;
			g = World.BuildAsset(build);
			World.prefabs[path] = g;
			return g;
		}

		/// <summary>Builds objects as a scene holds them: they wake (Awake, OnEnable) once all are built.</summary>
		public static void Build(Action build) { World.Deferred(build); }

		/// <summary>Loads a scene at once, as the player does for the first scene.</summary>
		public static void LoadScene(string name) { World.LoadNow(name, false); }

		public static string LoadedScene { get { return World.loadedScene; } }

		public static void RunFrames(int count) { for (int i = 0; i < count; i++) World.Frame(); }

		public static void Quit()
		{
			foreach (GameObject g in World.ActiveObjects()) World.Send(g, "OnApplicationQuit", null, false);
			PlayerPrefs.Save();
		}

		public static void SetScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetKey(KeyCode key, bool held) { if (held) Input.held.Add(key); else Input.held.Remove(key); }
		public static void SetMouseButton(int button, bool held) { Input.mouseHeld[button] = held; }
		public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }
		public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }

		/// <summary>Holds the mouse button and a touch at a screen point (again to move it).</summary>
		public static void Touch(Vector2 position)
		{
			Input.touchPosition = position;
			Input.touchHeld = true;
			Input.mousePosition = position;
			Input.mouseHeld[0] = true;
		}

		public static void Untouch()
		{
			Input.touchHeld = false;
			Input.mouseHeld[0] = false;
		}

		/// <summary>The texts (and texture names) of what the last OnGUI pass drew.</summary>
		public static string[] GuiTexts { get { return GUI.lastPass.ToArray(); } }

		/// <summary>GUI.Button and GUILayout.Button with this text return true in the next OnGUI pass.</summary>
		public static void PressGuiButton(string text) { GUI.pressed = text; }

		internal static void RaiseSceneLoaded(string name) { if (SceneLoaded != null) SceneLoaded(name); }
		internal static void RaiseLogged(string message, LogType type) { if (Logged != null) Logged(message, type); }
	}

	public static class Time
	{
		public static int frameCount { get; private set; }
		public static float time { get { return inFixedStep ? fixedTime : scaledTime; } }
		public static float fixedTime { get; private set; }
		public static float timeScale = 1f;
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : unscaledDeltaTime * timeScale; } }
		/// <summary>
		/// No smoothing is done: this is deltaTime as it stands, whereas Unity smooths it over
		/// recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		/// <summary>
		/// Each frame counts as exactly 1/60 s, so at timeScale 1 deltaTime is about 0.0167 on
		/// every frame, where Unity measures the real time between frames.
		/// </summary>
		public static float unscaledDeltaTime { get { return 1f / 60f; } }
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.3333333f;
		public static float realtimeSinceStartup { get; private set; }
		static float scaledTime;
		internal static float fixedAccumulator;
		internal static bool inFixedStep;

		internal static void Reset()
		{
			frameCount = 0; scaledTime = fixedTime = realtimeSinceStartup = fixedAccumulator = 0f;
			timeScale = 1f; fixedDeltaTime = 0.02f; inFixedStep = false;
		}

		internal static void BeginFrame()
		{
			frameCount++;
			scaledTime += unscaledDeltaTime * timeScale;
			realtimeSinceStartup += unscaledDeltaTime;
			fixedTime = scaledTime - fixedAccumulator;
		}
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> previous = new HashSet<KeyCode>(), frameHeld = new HashSet<KeyCode>();
		internal static bool[] mouseHeld = new bool[3];
		static bool[] mousePrevious = new bool[3], mouseFrame = new bool[3];
		internal static bool touchHeld;
		internal static Vector2 touchPosition;
		static Vector2 lastTouchPosition;
		static bool touchWasHeld;
		static Touch[] frameTouches = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }

		internal static void Reset()
		{
			held.Clear(); previous.Clear(); frameHeld.Clear();
			mouseHeld = new bool[3]; mousePrevious = new bool[3]; mouseFrame = new bool[3];
			touchHeld = touchWasHeld = false; frameTouches = new Touch[0];
			mousePosition = Vector3.zero; acceleration = Vector3.zero;
		}

		internal static void BeginFrame()
		{
			frameHeld = new HashSet<KeyCode>(held);
			mouseFrame = (bool[])mouseHeld.Clone();
			if (touchHeld || touchWasHeld)
			{
				TouchPhase phase = !touchWasHeld ? TouchPhase.Began : !touchHeld ? TouchPhase.Ended
					: touchPosition != lastTouchPosition ? TouchPhase.Moved : TouchPhase.Stationary;
				Vector2 delta = touchWasHeld ? touchPosition - lastTouchPosition : Vector2.zero;
				// Only one touch, finger 0, can be held, taken from the host's Touch and Untouch
				// calls; Unity reports every finger on the device.
				frameTouches = new[] { new Touch { fingerId = 0, position = touchPosition, deltaPosition = delta, deltaTime = Time.unscaledDeltaTime, phase = phase } };
			}
			else frameTouches = new Touch[0];
			touchWasHeld = touchHeld;
			lastTouchPosition = touchPosition;
		}

		internal static void EndFrame()
		{
			previous = frameHeld;
			mousePrevious = mouseFrame;
		}

		public static bool GetKey(KeyCode key) { return frameHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return frameHeld.Contains(key) && !previous.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !frameHeld.Contains(key) && previous.Contains(key); }
		public static bool GetMouseButton(int b) { return mouseFrame[b]; }
		public static bool GetMouseButtonDown(int b) { return mouseFrame[b] && !mousePrevious[b]; }
		public static bool GetMouseButtonUp(int b) { return !mouseFrame[b] && mousePrevious[b]; }
		public static bool anyKey { get { return frameHeld.Count > 0 || mouseFrame.Any(m => m); } }
		public static int touchCount { get { return frameTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
		public static Touch GetTouch(int index) { return frameTouches[index]; }
	}

	public static class Screen
	{
		/// <summary>
		/// Plain fields that the host sets through Engine.SetScreenSize, 640 by 960 at start; in
		/// Unity these are read-only and give the real window or display size.
		/// </summary>
		public static int width = 640;
		public static int height = 960;
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		internal static bool loadingLevel;
		/// <summary>
		/// Taken from the PERSISTENT_DATA_PATH environment variable, or else a data folder in the
		/// current directory, and created on reset; Unity picks a folder for each platform and app.
		/// </summary>
		public static string persistentDataPath { get; private set; }
		/// <summary>
		/// Always Android and never the editor, whatever machine runs the code, where Unity reports
		/// the platform it really runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate = -1;
		public static bool isLoadingLevel { get { return loadingLevel; } }
		public static string loadedLevelName { get { return World.loadedScene; } }
		public static int loadedLevel { get { return World.sceneOrder.IndexOf(World.loadedScene); } }
		public static int levelCount { get { return World.sceneOrder.Count; } }

		internal static void Reset()
		{
			string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
			persistentDataPath = Path.GetFullPath(string.IsNullOrEmpty(path) ? Path.Combine(Directory.GetCurrentDirectory(), "data") : path).TrimEnd('/');
			Directory.CreateDirectory(persistentDataPath);
			targetFrameRate = -1;
			loadingLevel = false;
		}

		public static void LoadLevel(string name) { Load(name, false); }
		public static void LoadLevel(int index) { Load(index >= 0 && index < World.sceneOrder.Count ? World.sceneOrder[index] : "#" + index, false); }
		public static void LoadLevelAdditive(string name) { Load(name, true); }

		static void Load(string name, bool additive)
		{
			if (!World.scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			loadingLevel = true;
			World.pendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
		}

		/// <summary>
		/// Only logs the URL; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		/// <summary>
		/// Does nothing, whereas a Unity player closes; OnApplicationQuit and the PlayerPrefs save
		/// come only from Engine.Quit here.
		/// </summary>
		public static void Quit() { }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in PlayerPrefs.txt under persistentDataPath, one tab-separated line each,
		/// with backslash, newline and tab escaped; Unity keeps them in a platform store such as
		/// the registry or a plist.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split(new[] { '\t' }, 3);
				if (p.Length < 3) continue;
				string v = p[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
				if (p[1] == "int") values[p[0]] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[1] == "float") values[p[0]] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[p[0]] = v;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(FilePath, values.OrderBy(k => k.Key, StringComparer.Ordinal).Select(k =>
				k.Key + "\t" + (k.Value is int ? "int" : k.Value is float ? "float" : "string") + "\t" +
				System.Convert.ToString(k.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t")));
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) { Write(message, LogType.Log); }
		/// <summary>
		/// The context object is ignored; in the Unity editor it marks the object the message came
		/// from.
		/// </summary>
		public static void Log(object message, Object context) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		public static void LogError(object message, Object context) { Write(message, LogType.Error); }
		public static void LogException(Exception e)
		{
			string[] frames = (e.StackTrace ?? "").Split('\n');
			Write(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", frames.Where(f => !f.Contains("System.Reflection") && !f.Contains("InvokeStub_")).ToArray()), LogType.Exception);
		}

		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			if (type == LogType.Error || type == LogType.Exception) Console.Error.WriteLine(text);
			else Console.Out.WriteLine(text);
			Engine.RaiseLogged(text, type);
		}
	}
}
