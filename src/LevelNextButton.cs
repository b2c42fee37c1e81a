/*
 * Passes a click on this object to the level manager's LoadNextLevel.
 */
using UnityEngine;

public class LevelNextButton : MonoBehaviour {
	
	public LevelManager levelManager;

	void OnClick(){
	
		levelManager.LoadNextLevel();
	}
}
