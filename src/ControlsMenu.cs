using UnityEngine;

/// <summary>
/// This script takes control over the main menu
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class ControlsMenu : MonoBehaviour {

	public AudioClip buttonClick;

	// Update is called once per frame
	void Update () 
	{
		// Any press loads CharacterCreation; the isLoadingLevel check stops it being asked for
		// again mid-load.
		if (Input.GetMouseButton(0) && !Application.isLoadingLevel)
		{	
			if (!audio.isPlaying)
			{
				audio.clip = buttonClick;
				audio.Play();
			}
			
			Application.LoadLevel("CharacterCreation");
		}
	}
}
