// Base of the tests: each starts from a fresh world in its own PERSISTENT_DATA_PATH and drives the
// game as the host does.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class HostTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected readonly List<string> log = new List<string>();
	protected readonly List<string> errors = new List<string>();

	protected HostTest()
	{
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
	}

	/// <summary>The host's start (the splash scene and one frame), with the logs captured.</summary>
	protected void Start()
	{
		Scenes.NewWorld();
		Engine.Logged += Capture;
		Engine.LoadScene("SplashScreen");
		Engine.RunFrames(1);
	}

	void Capture(string message, LogType type)
	{
		if (type == LogType.Error || type == LogType.Exception) errors.Add(message);
		else log.Add(message);
	}

	protected void Run(params string[] commands)
	{
		foreach (string c in commands) Commands.Run(c);
	}

	/// <summary>PlayerPrefs saved before the game starts, as an earlier run would leave them.</summary>
	protected void SavePrefs(Action set)
	{
		Scenes.NewWorld();
		set();
		PlayerPrefs.Save();
	}

	protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>Starts and runs until the main menu is up, with the premade pet on show.</summary>
	protected Pet StartAtMainMenu()
	{
		Start();
		Run("frames 130");
		Assert.Equal("MainMenu", Engine.LoadedScene);
		return Find<Pet>("Pet");
	}

	/// <summary>From the main menu's world menu through the level button and the loading screen
	/// into the level, the pet waiting at the origin.</summary>
	protected Pet StartLevel(string world, int index)
	{
		Pet pet = StartAtMainMenu();
		Run("click " + char.ToUpper(world[0]) + world.Substring(1) + "Button", "frames 40", "click " + world + index, "frames 40");
		Assert.Equal(world + index, Engine.LoadedScene);
		return pet;
	}

	/// <summary>A saved pet in localPet, made from the premade one with another atlas and voice.</summary>
	protected string WritePet(string fileName, string petName, string atlas, string voice)
	{
		string xml = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/PremadePets/PremadeRusty.xml"))
			.Replace("Rusty Atlas", atlas).Replace("<PetName>Rusty", "<PetName>" + petName).Replace(">Pup<", ">" + voice + "<");
		string path = Path.Combine(dataPath, "localPet", fileName + ".xml");
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, xml);
		return path;
	}

	protected static SpriteRenderer Bone(Pet pet, string bone) { return pet.spriteBones.Find(b => b.name == bone); }

	public void Dispose()
	{
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}
}
