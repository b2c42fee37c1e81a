// Stand-in for the uSequencer plugin: a sequence whose running time advances at its playback rate
// while it plays, until its duration.
using UnityEngine;

public class USSequencer : MonoBehaviour
{
	public float Duration = 10f;
	public float RunningTime;
	public float PlaybackRate = 1f;
	public bool IsPlaying { get; private set; }

	public void Play() { IsPlaying = true; }
	public void Stop() { IsPlaying = false; RunningTime = 0f; }

	void Update()
	{
		if (!IsPlaying) return;
		RunningTime += Time.deltaTime * PlaybackRate;
		if (RunningTime >= Duration) { RunningTime = Duration; IsPlaying = false; }
	}
}
