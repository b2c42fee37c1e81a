/*
 * Plays the attached AudioSource over and over, with a random pause and, if chosen, a random pitch
 * before each play.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AmbientNoise : MonoBehaviour
{
    public float   minInterval = 0.0f;
    public float   maxInterval = 3.0f;
    public bool    varyPitch   = false;
    public float   pitchMin    = 1.0f;
    public float   pitchMax    = 1.0f;
    
    private AudioSource _audioSource     = null;
    /// <summary>
    /// Set once a delayed play is queued so that later frames don't queue another. It is cleared as
    /// soon as the source reports playing.
    /// </summary>
    private bool        _nextIsScheduled = false;


    void Start ()
    {
        _audioSource = gameObject.GetComponent<AudioSource>();
    }


	void Update ()
    {
        if (!_audioSource.isPlaying)
        {
            if (!_nextIsScheduled)
            {
                _nextIsScheduled = true;

                // Both ends are inclusive, so with the defaults the gap is 0 to 3 seconds.
                float interval = Random.Range(minInterval, maxInterval);

                if (varyPitch)
                {
                    float pitch = Random.Range(pitchMin, pitchMax);
                    _audioSource.pitch = pitch;
                }

                _audioSource.PlayDelayed(interval);
            }
        }
        else
        {
            _nextIsScheduled = false;
        }
	}
}
