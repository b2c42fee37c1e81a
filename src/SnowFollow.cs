/*
 * Each frame, places this object followDistance below the main camera, with z held at 0.
 */
using UnityEngine;

public class SnowFollow : MonoBehaviour {
	public float followDistance;
	public Transform petTransform;
	
	void Start () {
		// Overwrites any inspector value of petTransform with the camera tagged "MainCamera".
		petTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;
	}
	
	void Update ()
	{
			transform.position = petTransform.position;
			// Keeps the camera's x, lowers y by followDistance and forces z to 0.
			transform.position = new Vector3(transform.position.x, transform.position.y - followDistance, 0);
	}
}
