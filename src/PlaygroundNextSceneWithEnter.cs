/*
 * Pressing Enter loads the next scene in build order, wrapping from the last scene back to the
 * first.
 */
using UnityEngine;

public class PlaygroundNextSceneWithEnter : MonoBehaviour {

	void Update () {	
		if(Input.GetKeyDown(KeyCode.Return)){		
			Application.LoadLevel((Application.loadedLevel + 1) % Application.levelCount);
		}
	}
}
