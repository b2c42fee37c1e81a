/*
 * Serializable settings for one sound event: its type, volume and optional particle burst.
 */
using UnityEngine;

[System.Serializable]
public class AudioEvent
{
	public MasterAudio.SoundType soundType;
	public bool emitParticles;
	public float volume = 1;
	public int particleCountToEmit = 1;
}
