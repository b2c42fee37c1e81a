// Stand-in for the rest of Unity's API that the game calls: Resources (files beside the assemblies
// and the host's prefabs), the immediate-mode GUI (a button the host presses returns true), WWW for
// file addresses, Handheld, the attributes and the input enums; and UnityEngine.SocialPlatforms.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}

	public static class Resources
	{
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
		static readonly string[] textExtensions = { ".xml", ".txt", ".bytes", ".json" };

		internal static void Reset() { cache = new Dictionary<string, Object>(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			if (typeof(GameObject).IsAssignableFrom(type) || type == typeof(Object))
			{
				GameObject prefab = Engine.Prefab(path);
				if (prefab != null) return prefab;
			}
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			if (!Directory.Exists(dir)) return null;
			string baseName = Path.GetFileName(path);
			foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
			{
				if (Path.GetFileNameWithoutExtension(file) != baseName) continue;
				Object asset = Asset(file, type);
				if (asset != null) return asset;
			}
			return null;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path, Type type)
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => Asset(f, type)).Where(a => a != null).ToArray();
		}

		static Object Asset(string file, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			string kind = textExtensions.Contains(ext) ? "text" : ext == ".png" ? (type == typeof(Sprite) ? "sprite" : "texture") : ext == ".wav" ? "audio" : null;
			if (kind == null) return null;
			string key = kind + ":" + file;
			Object asset;
			if (!cache.TryGetValue(key, out asset))
			{
				string name = Path.GetFileNameWithoutExtension(file);
				if (kind == "text") asset = new TextAsset { bytes = File.ReadAllBytes(file) };
				else if (kind == "audio") asset = AudioClip.Make(name, WavLength(File.ReadAllBytes(file)));
				else if (kind == "texture")
				{
					Texture2D tex = new Texture2D(1, 1);
					tex.LoadImage(File.ReadAllBytes(file));
					asset = tex;
				}
				else
				{
					Texture2D tex = (Texture2D)Asset(file, typeof(Texture2D));
					asset = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
				}
				asset.name = name;
				cache[key] = asset;
			}
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		static float WavLength(byte[] wav)
		{
			int pos = 12, channels = 1, rate = 44100, bits = 16;
			while (pos + 8 <= wav.Length)
			{
				string id = Encoding.ASCII.GetString(wav, pos, 4);
				int size = BitConverter.ToInt32(wav, pos + 4);
				if (id == "fmt ") { channels = BitConverter.ToInt16(wav, pos + 10); rate = BitConverter.ToInt32(wav, pos + 12); bits = BitConverter.ToInt16(wav, pos + 22); }
				if (id == "data") return (float)size / (rate * channels * Math.Max(1, bits / 8));
				pos += 8 + size + (size & 1);
			}
			return 0f;
		}
	}

	public class GUIStyle { }

	public class GUISkin : ScriptableObject
	{
		public GUIStyle scrollView = new GUIStyle();
		public GUIStyle horizontalScrollbar = new GUIStyle();
		public GUIStyle verticalScrollbar = new GUIStyle();
	}

	public static class GUI
	{
		internal static string pressed, pressing;
		internal static List<string> drawn = new List<string>(), lastPass = new List<string>();
		internal static void Reset() { pressed = pressing = null; drawn = new List<string>(); lastPass = new List<string>(); }
		internal static void BeginPass() { pressing = pressed; drawn = new List<string>(); }
		internal static void EndPass() { if (pressing != null && pressing == pressed) pressed = null; pressing = null; lastPass = drawn; }
		internal static bool Press(string text) { drawn.Add(text); return pressing != null && pressing == text; }

		public static bool Button(Rect position, string text) { return Press(text); }
		public static bool Button(Rect position, Texture image) { return image != null && Press(image.name); }
		public static void Label(Rect position, string text) { drawn.Add(text); }
		public static void DrawTexture(Rect position, Texture image) { if (image != null) drawn.Add(image.name); }
		/// <summary>
		/// Returns the value it was given, so the slider never moves, unlike Unity, where dragging
		/// it returns a new value between the two ends.
		/// </summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
		public static void BeginGroup(Rect position) { }
		public static void BeginGroup(Rect position, GUIStyle style) { }
		public static void EndGroup() { }
		/// <summary>
		/// Returns the scroll position it was given, so the view never scrolls, unlike Unity, where
		/// dragging or the wheel changes it.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontal, GUIStyle vertical) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Press(text); }
		/// <summary>
		/// Returns the text it was given, so typing changes nothing, unlike Unity's text area,
		/// which returns the edited text.
		/// </summary>
		public static string TextArea(string text, params GUILayoutOption[] options) { GUI.drawn.Add(text); return text; }
		public static void Space(float pixels) { }
	}

	public class WWW : IDisposable
	{
		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public AssetBundle assetBundle { get { return bytes == null ? null : new AssetBundle { name = Path.GetFileNameWithoutExtension(url) }; } }

		public WWW(string url)
		{
			this.url = url;
			// Only file addresses are read; any other address gets an error at once and no bytes,
			// where Unity would fetch it over the network.
			if (url.StartsWith("file://"))
			{
				string path = url.Substring(7);
				if (File.Exists(path)) bytes = File.ReadAllBytes(path);
				else error = "Couldn't open file " + path;
			}
			else error = "Could not resolve host: no network here";
		}

		/// <summary>
		/// The version is ignored and nothing is cached: this is the same as constructing a WWW for
		/// the address.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public void Dispose() { }
	}

	public class AssetBundle : Object { }

	public static class Handheld
	{
		/// <summary>
		/// Empty body: nothing happens, unlike Unity, which vibrates a handheld device.
		/// </summary>
		public static void Vibrate() { }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Mouse0 = 323, Mouse1, Mouse2
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		void ReportProgress(Action<bool> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	/// <summary>Stand-in for the platform's achievements: reported progress is kept here and the
	/// callback says it succeeded.</summary>
	public static class Social
	{
		static Dictionary<string, double> progress = new Dictionary<string, double>();
		internal static void Reset() { progress = new Dictionary<string, double>(); }

		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public void ReportProgress(Action<bool> callback)
			{
				progress[id] = percentCompleted;
				Debug.Log("Achievement " + id + " at " + percentCompleted + "%");
				if (callback != null) callback(true);
			}
		}

		public static IAchievement CreateAchievement() { return new Achievement(); }
		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(progress.Select(p => (IAchievement)new Achievement { id = p.Key, percentCompleted = p.Value }).ToArray());
		}
	}
}
