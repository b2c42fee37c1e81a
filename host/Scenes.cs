// The host's scene and prefab builders (design: scenes are not authored). Each scene the game loads
// by name is built here in code, in its plainest working form.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A fresh world with every scene and prefab registered.</summary>
	public static void NewWorld()
	{
		Engine.NewWorld(typeof(Pet).Assembly, typeof(UILabel).Assembly);
		Engine.SceneLoaded += name => System.Console.WriteLine("Loaded scene " + name);
		Engine.RegisterScene("SplashScreen", SplashScreen);
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("LoadingScreen", LoadingScreen);
		Engine.RegisterScene("EndlessMode", EndlessMode);
		Engine.RegisterScene("credits0", () => LevelScene("credits", 0));
		foreach (string world in Worlds)
			for (int i = 0; i < 12; i++)
			{
				string theme = world;
				int index = i;
				Engine.RegisterScene(theme + index, () => LevelScene(theme, index));
			}
		Build.RegisterPrefabs();
		RegisterMenuPrefabs();
		RegisterLevelPrefabs();
		RegisterSections();
	}

	public static void SplashScreen()
	{
		new GameObject("SplashScreen", typeof(SplashScreen));
	}
}
