using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A static pool of voice clips keyed by clip name and filled from Resources/Voices. It lives
/// beyond any one instance.
/// </summary>
public class SoundPool : MonoBehaviour
{
    void Awake() {
        // Another instance re-runs this load. Names already pooled are skipped by the
        // ContainsKey check.
        DontDestroyOnLoad(this.gameObject);
        Object[] clips = Resources.LoadAll("Voices", typeof(AudioClip));
        foreach(Object o in clips) {
            AddSoundClip((AudioClip)o);
        }
    }

    private static Dictionary<string, AudioClip> soundPool = new Dictionary<string, AudioClip>();
  
    public static void AddSoundClip(AudioClip audioClip) {
        // A clip whose name is already pooled is skipped, so the first clip of a name is kept.
        if(!soundPool.ContainsKey(audioClip.name)) {
            soundPool.Add(audioClip.name, audioClip);
        }
    }

    public static void RemoveSoundClip(AudioClip soundClip) {
        soundPool.Remove(soundClip.name);
    }

    public static bool HasAudioClip(string soundName) {
        return soundPool.ContainsKey(soundName);
    }

    public static AudioClip FindAudioClip(string soundName) {
        if(string.IsNullOrEmpty(soundName)) {
            return null;
        }
        // Throws KeyNotFoundException for unknown names, so call HasAudioClip first.
        return soundPool[soundName];
    }

    /// <summary>
    /// Keys follow the form profile name plus event suffix, for example "&lt;profile&gt;Jump".
    /// </summary>
    public static AudioClip FindJumpAudioClip(string soundName) {
        return FindAudioClip(soundName + "Jump");
    }
    public static AudioClip FindDiamondGrabAudioClip(string soundName) {
        return FindAudioClip(soundName + "DiamondGrab");   
    }
    public static AudioClip FindVictoryAudioClip(string soundName) {
        return FindAudioClip(soundName + "Victory");   
    }
}
