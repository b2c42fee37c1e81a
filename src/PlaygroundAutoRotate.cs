using UnityEngine;

public class PlaygroundAutoRotate : MonoBehaviour
{
	public float rotationSpeed = 10.0F;
	
	// don't look-up components every frame for better performance
	private Transform thisTransform; 
	
	void Start()
	{
		thisTransform = transform;
	}

	void Update()
	{
		// Orbits the world origin about world up at rotationSpeed degrees per second, turning the
		// object as it goes.
		thisTransform.RotateAround(Vector3.zero, Vector3.up, rotationSpeed * Time.deltaTime);
	}
}
