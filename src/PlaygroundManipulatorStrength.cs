/*
 * Eases the strength of this particle system's manipulator at index 0 up while the mouse is held
 * and down to zero otherwise.
 */
using UnityEngine;
using ParticlePlayground;

public class PlaygroundManipulatorStrength : MonoBehaviour {
	
	private ManipulatorObjectC manipulator;
	public float maxStrength = 3.0F;
	public float adjustmentSpeed = 2.0F;

	void Start () {			
		manipulator = PlaygroundC.GetManipulator(0, GetComponent<PlaygroundParticlesC>());
	}

	void Update () {	
		// The Lerp factor is adjustmentSpeed × deltaTime. For example, 2 × 0.02 closes 4% of the
		// remaining gap each frame.
		manipulator.strength = (Input.GetMouseButton(0)) ? Mathf.Lerp(manipulator.strength, maxStrength, adjustmentSpeed * Time.deltaTime) :  Mathf.Lerp(manipulator.strength, 0, adjustmentSpeed * Time.deltaTime);
	}
}
