// Stand-in for the Google Play / Android Native plugin: the Play Games connection (connect succeeds
// at once, as a signed-in player), its leaderboards (the best score per leaderboard, logged when
// shown), the Android share sheet (logged) and the preview-screen helper. No server is reached.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}

	public static T instance { get { return Instance; } }
}

public class GooglePlayConnectionResult
{
	public int code;
	public bool IsSuccess { get { return code == 0; } }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
	public static ConnectionState state = ConnectionState.Disconnected;

	public void connect()
	{
		if (state == ConnectionState.Connected) return;
		Debug.Log("Google Play: connecting");
		state = ConnectionState.Connected;
		if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult { code = 0 });
	}

	/// <summary>The connection state, numbered as the game's GPConnectionState enum (which the
	/// game holds), and compared with it.</summary>
	public struct ConnectionState
	{
		public static readonly ConnectionState Disconnected = new ConnectionState { value = 1 }, Connected = new ConnectionState { value = 3 };
		int value;
		public static bool operator ==(ConnectionState a, Enum b) { return a.value == Convert.ToInt32(b); }
		public static bool operator !=(ConnectionState a, Enum b) { return !(a == b); }
		public static bool operator ==(ConnectionState a, ConnectionState b) { return a.value == b.value; }
		public static bool operator !=(ConnectionState a, ConnectionState b) { return a.value != b.value; }
		public override bool Equals(object o) { return o is ConnectionState && ((ConnectionState)o).value == value; }
		public override int GetHashCode() { return value; }
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

	public void submitScoreById(string leaderboardId, long score)
	{
		long best;
		if (!bestScores.TryGetValue(leaderboardId, out best) || score > best) bestScores[leaderboardId] = score;
		Debug.Log("Google Play: submitted " + score + " to leaderboard " + leaderboardId);
	}

	public void ShowLeaderBoardById(string leaderboardId)
	{
		long best;
		Debug.Log("Google Play: leaderboard " + leaderboardId + ": " + (bestScores.TryGetValue(leaderboardId, out best) ? "best " + best : "no scores"));
	}
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
		Debug.Log("Share sheet: " + caption + " | " + message + " | image " + (texture != null ? texture.width + "x" + texture.height : "none"));
	}
}

public static class PreviewScreenUtil
{
	/// <summary>The screen rectangle, in pixels, that the object's bounds (its collider, else its
	/// scale as a unit box) cover through the main camera.</summary>
	public static Rect getObjectBounds(GameObject go)
	{
		Collider c = go.GetComponent<Collider>();
		Bounds b = c != null ? c.bounds : new Bounds(go.transform.position, go.transform.lossyScale);
		Camera cam = Camera.main;
		Vector3 min = cam.WorldToScreenPoint(b.min), max = cam.WorldToScreenPoint(b.max);
		return new Rect(Math.Min(min.x, max.x), Math.Min(min.y, max.y), Math.Abs(max.x - min.x), Math.Abs(max.y - min.y));
	}
}
