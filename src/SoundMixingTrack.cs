/*
 * Holds clips, UI sounds and audio sources for a mix track; it has no behaviour of its own.
 */
using UnityEngine;

public class SoundMixingTrack : MonoBehaviour
{
	public AudioClip[] clips;

	public UIPlaySound[] uiSounds;

	public AudioSource[] audioSources;
	
	[HideInInspector]
	public float volume = 0;
}
