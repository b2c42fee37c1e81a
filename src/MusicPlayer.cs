using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	public AudioClip audioClip;					// Connected audio clip
	public AudioSource audioSource;				// "Adapter" by which the SW plays the AC
	public Transform parentTransform;
	
	void Start () {
		audioSource.clip = audioClip;
		audioSource.Play();						// Play audio from specified source
	}
	
	void Update() {
		// Follows parentTransform on Y only and keeps its own X and Z. parentTransform must be
		// assigned.
		transform.position = new Vector3(transform.position.x, parentTransform.position.y, transform.position.z);
	}
}
