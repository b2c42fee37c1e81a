using UnityEngine;

/// <summary>
/// Very basic example showing how to control a Character in a basic example.
/// </summary>
public class BasicCharacterControls : MonoBehaviour {
	
	public USSequencer cutscene;
	
	public float strength = 10f;
	
	// Update is called once per frame
	void Update () {
		//Here to stop the character from moving when the cutscene is playing. 
		//Normally you would want to disable OR unassign the control object when a cutscene plays.
		if(cutscene && cutscene.IsPlaying
		
			)return;
		
		// Scaled by deltaTime so the push per second doesn't depend on frame rate.
		float force = strength * Time.deltaTime;
		
		// W pushes along negative local X and S along positive X, while A and D use local Z.
		if(Input.GetKey( KeyCode.W))
			rigidbody.AddRelativeForce(-force,0,0 );
		
		if(Input.GetKey( KeyCode.S))
			rigidbody.AddRelativeForce(force,0,0 );
		
		if(Input.GetKey( KeyCode.A))
			rigidbody.AddRelativeForce(0,0, -force);
		
		if(Input.GetKey(KeyCode.D))
			rigidbody.AddRelativeForce(0,0, force);
	}
}
