// Stand-in for the Everyplay video service: it keeps whether it is recording and the metadata set,
// and logs when recording starts and stops and what its views would show. No video is made or sent.
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	static Dictionary<string, object> metadata = new Dictionary<string, object>();
	public static bool IsRecording() { return recording; }
	static bool recording;

	public static bool IsSupported() { return true; }
	public static bool IsRecordingSupported() { return true; }
	public static void StartRecording() { recording = true; metadata.Clear(); Debug.Log("Everyplay: recording started"); }
	public static void StopRecording() { recording = false; Debug.Log("Everyplay: recording stopped"); }
	public static void SetMetadata(string key, object value) { metadata[key] = value; }
	public static void Show() { Debug.Log("Everyplay: showing recorded videos"); }
	public static void ShowSharingModal()
	{
		List<string> parts = new List<string>();
		foreach (KeyValuePair<string, object> m in metadata) parts.Add(m.Key + "=" + m.Value);
		Debug.Log("Everyplay: sharing video (" + string.Join(", ", parts.ToArray()) + ")");
	}
}
