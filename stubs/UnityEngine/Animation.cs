// Stand-in for Unity's animation types and particles. Nothing moves on screen: an Animation runs
// its clips' time at their speed and calls each clip event's method when the time passes it; an
// Animator remembers the state it was asked to play; an AnimationCurve evaluates its keys; a
// ParticleSystem keeps its emission and the life of what it emitted.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get { return clip.name; } }
		public float time;
		public float speed = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		bool awoken;

		public void AddClip(AnimationClip c, string newName)
		{
			c.name = newName;
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { clip = c, wrapMode = c.wrapMode });
			if (clip == null) clip = c;
		}

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public bool isPlaying { get { return states.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			if (s == null) { Debug.Log("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in states) if (o != s) o.enabled = false;
			s.enabled = true;
			return true;
		}
		/// <summary>
		/// This stub switches to the state at once, with no blend; Unity fades in over a default of
		/// 0.3 seconds while fading the others out.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }

		internal override void EngineAwake()
		{
			if (awoken) return;
			awoken = true;
			if (playAutomatically && clip != null) Play();
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.ToList())
			{
				if (!s.enabled) continue;
				float before = s.time;
				s.time += dt * s.speed;
				foreach (AnimationEvent e in s.clip.events)
					if ((s.speed >= 0 && e.time > before && e.time <= s.time) || (s.speed < 0 && e.time < before && e.time >= s.time))
						World.Send(gameObject, e.functionName, null, true);
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				bool past = s.speed >= 0 ? s.time >= s.length : s.time <= 0f;
				if (!past) continue;
				// This stub treats PingPong like Once, rewinding and disabling the state at the
				// end; Unity plays a PingPong clip back and forth.
				if (mode == WrapMode.Loop && s.length > 0) s.time = s.speed >= 0 ? s.time % s.length : s.length + s.time % s.length;
				else if (mode == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0f, s.length);
				else { s.enabled = false; s.time = 0f; }
			}
		}

		internal override void CopyFrom(Component original, Dictionary<Object, Object> map)
		{
			base.CopyFrom(original, map);
			Animation o = (Animation)original;
			states = o.states.Select(s => new AnimationState { clip = s.clip, speed = s.speed, wrapMode = s.wrapMode }).ToList();
			awoken = false;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string stateName;
		public float length { get; internal set; }
		public bool IsName(string name) { return stateName == name; }
	}

	public class Animator : Behaviour
	{
		internal string state = "";
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> stateLengths = new Dictionary<string, float>();

		/// <summary>The host gives each state the length its clip has (1 s unless set).</summary>
		public void SetStateLength(string stateName, float seconds) { stateLengths[stateName] = seconds; }
		public string CurrentState { get { return state; } }

		public void Play(string stateName) { state = stateName; }
		/// <summary>
		/// This stub only stores the value, so no state change follows; in Unity, Animator
		/// parameters drive the controller's transitions.
		/// </summary>
		public void SetBool(string name, bool value) { bools[name] = value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			float len;
			return new AnimatorStateInfo { stateName = state, length = stateLengths.TryGetValue(state, out len) ? len : 1f };
		}

		internal override void CopyFrom(Component original, Dictionary<Object, Object> map)
		{
			base.CopyFrom(original, map);
			Animator o = (Animator)original;
			bools = new Dictionary<string, bool>(o.bools);
			stateLengths = new Dictionary<string, float>(o.stateLengths);
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve() { keys = new Keyframe[0]; }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
		public int length { get { return keys.Length; } }
		public Keyframe this[int index] { get { return keys[index]; } }

		public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
		{
			float slope = t1 == t0 ? 0 : (v1 - v0) / (t1 - t0);
			return new AnimationCurve(new Keyframe(t0, v0, 0, slope), new Keyframe(t1, v1, slope, 0));
		}

		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			if (t >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
			int i = 0;
			while (keys[i + 1].time < t) i++;
			Keyframe a = keys[i], b = keys[i + 1];
			float dt = b.time - a.time, s = (t - a.time) / dt;
			float s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}
	}

	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		public bool loop = true;
		public float duration = 1f;
		public float startLifetime = 1f;
		public Color startColor = Color.white;
		public bool enableEmission = true;
		float playedAt = float.NegativeInfinity, stoppedAt = float.PositiveInfinity, lastParticleDies = float.NegativeInfinity;
		bool playing, awoken;

		public bool isPlaying { get { return playing && (loop || Time.time < playedAt + duration) && Time.time < stoppedAt; } }
		/// <summary>
		/// This stub reports at most 1, while any emitted particle still lives; Unity gives the
		/// actual number of live particles.
		/// </summary>
		public int particleCount { get { return Time.time < lastParticleDies ? 1 : 0; } }

		public void Play() { playing = true; playedAt = Time.time; stoppedAt = float.PositiveInfinity; }
		public void Stop() { stoppedAt = Time.time; }
		public void Emit(int count) { if (count > 0) lastParticleDies = Math.Max(lastParticleDies, Time.time + startLifetime); }
		public bool IsAlive()
		{
			if (isPlaying && enableEmission) return true;
			float emittedUntil = Math.Min(loop ? stoppedAt : playedAt + duration, stoppedAt);
			return (playing && enableEmission && Time.time < emittedUntil + startLifetime) || Time.time < lastParticleDies;
		}

		internal override void EngineAwake()
		{
			if (awoken) return;
			awoken = true;
			if (playOnAwake) Play();
		}

		internal override void CopyFrom(Component original, Dictionary<Object, Object> map)
		{
			base.CopyFrom(original, map);
			playing = awoken = false;
			playedAt = lastParticleDies = float.NegativeInfinity;
			stoppedAt = float.PositiveInfinity;
		}
	}
}
