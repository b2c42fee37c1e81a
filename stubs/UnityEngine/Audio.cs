// Stand-in for Unity's audio: nothing is heard. A clip has a name and a length; a source keeps its
// clip, volume, pitch and loop, and plays from Play, PlayOneShot or the end of PlayDelayed's delay
// until Stop or until its clip's length has passed.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; internal set; }
		internal static AudioClip Make(string name, float length) { return new AudioClip { name = name, length = length }; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		float playTime, delay, oneShotLeft;
		bool playing, paused, delayed, awoken;

		public bool isPlaying { get { return (playing && !paused && !delayed) || oneShotLeft > 0f; } }
		public float time { get { return playTime; } set { playTime = value; } }

		public void Play()
		{
			playing = true; paused = false; delayed = false; playTime = 0f;
		}
		public void PlayDelayed(float seconds)
		{
			Play();
			delayed = seconds > 0f;
			delay = seconds;
		}
		public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { if (oneShot != null) oneShotLeft = Mathf.Max(oneShotLeft, oneShot.length); }
		public void Stop() { playing = false; paused = false; delayed = false; playTime = 0f; oneShotLeft = 0f; }
		public void Pause() { if (playing) paused = true; }

		internal override void EngineAwake()
		{
			if (awoken) return;
			awoken = true;
			if (playOnAwake && clip != null) Play();
		}

		internal override void EngineFrame(float dt, float unscaledDt)
		{
			if (oneShotLeft > 0f) oneShotLeft -= unscaledDt;
			if (!playing || paused || !enabled) return;
			if (delayed)
			{
				delay -= unscaledDt;
				if (delay > 0f) return;
				delayed = false;
			}
			if (clip == null) { playing = false; return; }
			// In this stub, playback time runs at real-time speed whatever the pitch; in Unity,
			// pitch speeds playback up or slows it down.
			playTime += unscaledDt;
			if (playTime >= clip.length)
			{
				if (loop && clip.length > 0f) playTime %= clip.length;
				else { playing = false; playTime = 0f; }
			}
		}

		internal override void CopyFrom(Component original, Dictionary<Object, Object> map)
		{
			base.CopyFrom(original, map);
			playing = paused = delayed = awoken = false;
			playTime = delay = oneShotLeft = 0f;
		}
	}
}
