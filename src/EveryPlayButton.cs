/*
 * Hides its own object each frame unless Everyplay supports both the device and recording.
 */
using UnityEngine;

public class EveryPlayButton : MonoBehaviour {
	
	public EveryPlayButton() {
	
	}
	
	void Start () {
	
	}
	
	void Update()
	{
		gameObject.SetActive(Everyplay.IsSupported()
			&& Everyplay.IsRecordingSupported());
	}
}
