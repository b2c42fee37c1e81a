/*
 * On click, reloads the level through the level manager, then hides the foreground.
 */
using UnityEngine;

public class LevelRetryButton: MonoBehaviour {

public GameObject foreground;
public LevelManager levelManager;
	
	void OnClick()
	{
		levelManager.ReloadLevel();
		foreground.SetActive(false);
	}
}
