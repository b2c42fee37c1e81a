/*
 * Gives a frame delta that ignores Time.timeScale: the scaled delta is divided by the scale, so
 * 0.008 at scale 0.5 gives 0.016; near zero scale, real elapsed time is used, capped at 0.0667.
 */
using UnityEngine;

public static class tk2dUITime
{
	static double lastRealTime = 0;
	static float _deltaTime = 0.016666668f;
	public static float deltaTime
	{
		get { return _deltaTime; }
	}
	
	public static void Init() {
		lastRealTime = Time.realtimeSinceStartup;
		_deltaTime = Time.maximumDeltaTime;
	}
	
	public static void Update() {
		float t = Time.realtimeSinceStartup;

		if (Time.timeScale < 1e-3) {
			_deltaTime = Mathf.Min(0.06666667f, (float)(t - lastRealTime));
		} else {
			_deltaTime = Time.deltaTime / Time.timeScale;
		}

		lastRealTime = t;
	}
}
