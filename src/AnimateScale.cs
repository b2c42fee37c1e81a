/*
 * Pulses the scaler's X and Y scale between minScale and maxScale at speed units per second.
 */
using UnityEngine;

public class AnimateScale : MonoBehaviour {

	public Transform scaler;
	public float minScale = .1f;
	public float maxScale = 2f;
	public float speed = 1;
	private int coefficient = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(scaler != null){
			// Only X is tested, so Y just follows it, and a frame may overshoot a bound before the
			// direction flips.
			if(scaler.localScale.x >= maxScale){
				coefficient = -1;
			}else if (scaler.localScale.x <= minScale){
				coefficient = 1;
			}
			scaler.localScale += new Vector3(coefficient*speed*Time.deltaTime, coefficient*speed *Time.deltaTime, 0);
		}
	}
}
