/*
 * Moves the object back and forth from its start position along each axis that has a nonzero
 * length.
 */
using UnityEngine;

public class PlaygroundPingPongMove : MonoBehaviour {
	
	public Vector3 moveLength;
	public float speed = 1.0F;
	private Vector3 startPos;
	// don't look-up components every frame for better performance
	private Transform thisTransform; 
	
	void Start()
	{
		thisTransform = transform;
		startPos = transform.position;
	}

	void Update () {
		// Each axis goes 0→length→0 at the given speed. An axis with length 0 stays fixed, so one
		// Vector3 sets both the path and its extent.
		Vector3 moveVec = new Vector3(moveLength.x == 0 ? 0 : Mathf.PingPong(Time.time * speed, moveLength.x), moveLength.y == 0 ? 0 : Mathf.PingPong(Time.time * speed, moveLength.y), moveLength.z == 0 ? 0 : Mathf.PingPong(Time.time * speed, moveLength.z));
		thisTransform.position = startPos + moveVec;
	}
}
