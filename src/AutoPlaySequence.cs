/*
 * Plays the assigned sequence once, after delay seconds of summed frame time; hasPlayed stops
 * further counting, and a missing sequence logs an error at Start and never plays.
 */
using UnityEngine;

public class AutoPlaySequence : MonoBehaviour {
	
	public USSequencer 	sequence;
	public float 		delay = 1f;
	
	float currentTime;
	bool 	hasPlayed= false;
	
	// Use this for initialization
	void Start () {
		if(!sequence){
			Debug.LogError("You have added an AutoPlaySequence, however you haven't assigned it a sequence", gameObject);
			return;
		}		
	}
	
	// Update is called once per frame
	void Update () {
		if(hasPlayed)
			return;
	
		currentTime += Time.deltaTime;
		
		if(currentTime >=delay && sequence){
			sequence.Play();
			hasPlayed = true;
		}
	}
}
