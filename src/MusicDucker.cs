/*
 * Lowers the volume of the AudioSource on this object for a while, then raises it back linearly.
 * DuckMusicForTime sets static state, so any caller can start ducking without a reference to the
 * ducker. A coroutine loop polls that state every 0.1 seconds: it applies the ducked volume on the
 * next poll, holds it for the first half of the duck time, and ramps up over the second half. A
 * new call during ducking drops the volume back down and restarts the timing.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("DarkTonic/MasterAudio/MusicDucker")]
[RequireComponent(typeof(AudioSource))]
public class MusicDucker : MonoBehaviour
{
    #region Public properties

    #endregion

    const float DELAY_BETWEEN_DUCKING_FRAMES = 0.1f;

    public float duckedVolumeMultiplier = 0.5f; // (inspector)

    private enum AudioDuckingMode 
    {
        NotDucking,
        SetToDuck,
        Ducked
    }

    /// <summary>
    /// Static, so one call affects every ducker present.
    /// </summary>
    static AudioDuckingMode duckingMode = AudioDuckingMode.NotDucking;
    static float timeToStartUnducking;
    static float timeToFinishUnducking;

    float originalMusicVolume;
    float duckRange;
    float initialDuckVolume;

    #region Unity overrides

    void Awake()
    {
        duckingMode = AudioDuckingMode.NotDucking;
        useGUILayout = false;
    }

    void Start()
    {
        // The volume when Start runs is the level restored after each duck.
        originalMusicVolume = audio.volume;
        // With an original volume of 0.6 and a multiplier of 0.5, music ducks to 0.3 and rises back
        // by 0.3.
        initialDuckVolume = duckedVolumeMultiplier * originalMusicVolume;
        duckRange = originalMusicVolume - initialDuckVolume;

        StartCoroutine(CoStart());
    }

    #endregion

    /// <summary>
    /// Runs CoUpdate back to back without end, one ducking step about every 0.1 seconds.
    /// </summary>
    IEnumerator CoStart()
    {
        while (true)
        {
            yield return StartCoroutine(CoUpdate());	
        }
    }

    IEnumerator CoUpdate()
    {
        yield return new WaitForSeconds(DELAY_BETWEEN_DUCKING_FRAMES);
        AudioDucking();
    }

    void AudioDucking()
    {
        switch (duckingMode)
        {
            case AudioDuckingMode.NotDucking:
                break;
            case AudioDuckingMode.SetToDuck:
                audio.volume = initialDuckVolume;
                duckingMode = AudioDuckingMode.Ducked;
                break;
            case AudioDuckingMode.Ducked:
                if (Time.time >= timeToFinishUnducking)
                {
                    audio.volume = originalMusicVolume;
                    duckingMode = AudioDuckingMode.NotDucking;
                }
                else if (Time.time >= timeToStartUnducking)
                {
                    // Fraction of the ramp elapsed: ducking for 2 seconds at time 10 starts the
                    // ramp at 11 and ends it at 12, so at 11.5 the volume is halfway back.
                    float percentageIn = (Time.time - timeToStartUnducking) / (timeToFinishUnducking - timeToStartUnducking);
                    audio.volume = initialDuckVolume + (percentageIn * duckRange);
                }
                break;
        }
    }

    /// <summary>
    /// Ducking takes effect at the next poll, not immediately.
    /// </summary>
    public static void DuckMusicForTime(float duckLength)
    {
        duckingMode = AudioDuckingMode.SetToDuck;
        timeToFinishUnducking = Time.time + duckLength;
        timeToStartUnducking = Time.time + (duckLength * 0.5f); 
    }
}
