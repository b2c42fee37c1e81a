// The host's commands (design: the start): each runs one frame after it, as the player's input
// would arrive between frames.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Commands
{
	/// <summary>A fresh world with the host's scenes and prefabs, Random seeded from the clock as
	/// Unity seeds it at each run, the first scene loaded and one frame run.</summary>
	public static void Start()
	{
		Scenes.NewWorld();
		UnityEngine.Random.seed = Environment.TickCount;
		Engine.LoadScene("SplashScreen");
		Engine.RunFrames(1);
	}

	/// <summary>Runs one command line; false after quit.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
		try { return Execute(words, rest); }
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException)
		{
			Console.Error.WriteLine(line + ": " + e.Message);
			return true;
		}
	}

	static bool Execute(string[] words, string rest)
	{
		switch (words[0])
		{
			case "quit":
				Engine.Quit();
				return false;
			case "frames":
				Engine.RunFrames(int.Parse(words[1], CultureInfo.InvariantCulture));
				return true;
			case "click":
				Click(rest);
				break;
			case "call":
				Target(words[1]).SendMessage(words[2], words.Length > 3 ? Argument(string.Join(" ", words.Skip(3))) : null);
				break;
			case "slide":
				Target(words[1]).GetComponent<UISlider>().value = Number(words[2]);
				break;
			case "drag":
				Drag(Target(words[1]).GetComponent<UIScrollView>(), Number(words[2]));
				break;
			case "type":
				Target(words[1]).GetComponent<UIInput>().value = words.Length > 2 ? rest.Substring(words[1].Length).Trim() : "";
				break;
			case "key":
				Engine.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]), true);
				break;
			case "release":
				Engine.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]), false);
				break;
			case "touch":
				Engine.Touch(new Vector2(Number(words[1]), Number(words[2])));
				break;
			case "untouch":
				Engine.Untouch();
				break;
			case "tap":
				Engine.Touch(new Vector2(Screen.width / 2f, Screen.height / 2f));
				Engine.RunFrames(1);
				Engine.Untouch();
				break;
			case "tilt":
				Engine.SetAcceleration(new Vector3(Number(words[1]), Number(words[2]), 0));
				break;
			case "show":
				Show();
				break;
			default:
				Console.Error.WriteLine("Unknown command: " + words[0]);
				return true;
		}
		Engine.RunFrames(1);
		return true;
	}

	static GameObject Target(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("No active object named " + name);
		return go;
	}

	/// <summary>What NGUI does for a tap on a button; with no object of that name, the OnGUI button
	/// with that text.</summary>
	static void Click(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			if (!Engine.GuiTexts.Contains(name)) Console.Error.WriteLine("click " + name + ": no active object or OnGUI button of that name");
			else Engine.PressGuiButton(name);
			return;
		}
		Collider collider = go.GetComponent<Collider>();
		if (collider != null && !collider.enabled) { Console.Error.WriteLine("click " + name + ": its collider is off"); return; }
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>What a finger's drag does to a scroll view: its content moves by dx and its
	/// panel's clip the other way.</summary>
	static void Drag(UIScrollView view, float dx)
	{
		view.transform.localPosition += new Vector3(dx, 0, 0);
		UIPanel panel = view.GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset -= new Vector2(dx, 0);
	}

	/// <summary>An active object that NGUI's raycast reaches (its collider on) and that has an
	/// OnClick receiver.</summary>
	static bool IsButton(GameObject go)
	{
		Collider collider = go.GetComponent<Collider>();
		if (collider == null || !collider.enabled) return false;
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				if (t.GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
					return true;
		return false;
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static object Argument(string text)
	{
		float f;
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? (object)f : text;
	}

	static void Show()
	{
		Console.WriteLine("Scene: " + Application.loadedLevelName);
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			if (label.enabled) Console.WriteLine("Label " + label.name + ": " + label.text);
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Select(m => m.gameObject).Distinct())
			if (IsButton(go)) Console.WriteLine("Button " + go.name);
	}
}
