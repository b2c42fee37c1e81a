/*
 * Wraps Everyplay calls for UI buttons: it hides itself where Everyplay is unsupported, and stops
 * any recording before opening the Everyplay view or the sharing dialog.
 */
using UnityEngine;

public class EveryplayShow : MonoBehaviour {
	
	public EveryplayShow() {
	
	}
	
	void Update()
	{
		gameObject.SetActive(Everyplay.IsSupported());
	}

	public void ShowEveryplay() {
		StopRecording();
		Everyplay.Show();
	}
	
	public void ShareEveryplay() {
		StopRecording();
		Everyplay.ShowSharingModal();
	}
	
	public void StartRecording() {
		if (Everyplay.IsSupported())
			Everyplay.StartRecording();
	}
	
	public void StopRecording() {
		Everyplay.StopRecording();
	}
}
