/*
 * Draws a button that shows the current snapshot's name; each click loads the next snapshot and
 * refreshes the scene label.
 */
using UnityEngine;
using ParticlePlayground;

public class PlaygroundCycleSnapshots : MonoBehaviour {
	
	private PlaygroundParticlesC particles;
	private PlaygroundScenes sceneScript;

	void Start(){
		// Get the particle system component
		particles = GetComponent<PlaygroundParticlesC>();
		sceneScript = FindObjectOfType(typeof(PlaygroundScenes)) as PlaygroundScenes;
	}

	void OnGUI(){
		// The label indexes snapshots with loadFrom wrapped by the count. The click increments
		// loadFrom before it is passed to Load.
		if (GUI.Button (new Rect (Screen.width-160, 10, 150, 32), particles.snapshots[particles.loadFrom % particles.snapshots.Count].name)){		 
			// Specify the snapshot position in loadFrom
			particles.Load (++particles.loadFrom);
			
			// FindObjectOfType returns null when the scene has no PlaygroundScenes, so the label
			// refresh is optional.
			if(sceneScript != null){
				sceneScript.UpdateParticlesLabel();
			}	
		}	
	}
}
