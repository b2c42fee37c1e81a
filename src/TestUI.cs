/*
 * Draws a fixed on-screen label explaining the demo's controls and its automatic music ducking.
 */
using UnityEngine;

public class TestUI : MonoBehaviour {
	public Transform[] spheres;
	
	void OnGUI() {
		// The label sits at x 20, y 40 and is 450 by 100 pixels, redrawn on every GUI pass.
		GUI.Label(new Rect(20, 40, 450, 100), 
			"Use left/right arrow keys and left mouse button to play."
			+ " Music ducks (gets quieter) for explosions, then ramps back up soon after."
			+ " Sound FX have variations."
			+ " No code needed to be written for any of the sound triggering or ducking."
			+ " See readme.txt for more information on how to set things up.\n\n"
			+ "Happy gaming - DarkTonic, Inc.");
	}
}
