/*
 * Static state carried across scene loads: which menu MainMenu should open and which world is
 * current.
 */
using UnityEngine;

public static class MenuManager {

	public enum FirstMenu{
		Start,
		Email,
		GameType
	}
	public static FirstMenu firstMenu;
	public static string currentWorld;
	public static bool firstLoad = true;
	public static void GoToMenu(FirstMenu menu){
		firstMenu = menu;
		Application.LoadLevel("MainMenu");
	}

	public static void GoToLevelSelect(string world){
		firstMenu = FirstMenu.GameType;
		// Stores the world as both the current world and LoadingScreen's theme, and points
		// LoadingScreen at MainMenu before opening the loading scene.
		LoadingScreen.levelTheme = currentWorld = world;
		LoadingScreen.loadLevel = "MainMenu";
		Application.LoadLevel("LoadingScreen");
	}
}
