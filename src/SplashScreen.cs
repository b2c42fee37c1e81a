/*
 * Counts the app open, restores saved volume and preferences, then loads the main menu scene after
 * two seconds.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {
	private bool loading;
	
	void Start()
	{
		MenuPrefs.SetAppOpenCount();
		MenuPrefs.SetPowerSaver();
		
		if (PlayerPrefs.HasKey("volume"))	AudioListener.volume = PlayerPrefs.GetFloat("volume");
		
		MenuPrefs.SetupPrefs();
		
		StartCoroutine(WaitAndLoad());
	}
	
	IEnumerator WaitAndLoad()
	{
		yield return new WaitForSeconds(2.0f);
		loading = true;
		Application.LoadLevel("MainMenu");
	}
}
