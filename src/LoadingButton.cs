/*
 * Clicking stores this button's level and theme in LoadingScreen's static fields.
 */
using UnityEngine;

public class LoadingButton : MonoBehaviour {
	
	
	public string 					levelTheme;
	public string 					loadLevel;
	
	public void OnClick()
	{
		LoadingScreen.levelTheme = levelTheme;
		LoadingScreen.loadLevel = loadLevel;
	}
}
