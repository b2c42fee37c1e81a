/*
 * Keeps one persistent score and leaderboard object. Per-level best scores live in PlayerPrefs
 * under world_level_score keys, and their sum is cached as total_score. The total is posted to a
 * Google Play leaderboard once the connection result event has set the login flag. Setting a level
 * score recomputes the total, which is posted only when already logged in. Posting or showing the
 * leaderboard while logged out starts a connection instead.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class HighScore : MonoBehaviour
{
	[SerializeField]
	string gameCenterLeaderboard;
	
	[SerializeField]
	string googleLeaderboard;
	
	bool shownLeaderboard;
	bool achieved;
	bool login;
	
	public static HighScore Singleton;
	
	void Awake ()
	{
		// The object survives scene loads, and the Singleton check in OnEnable destroys any later
		// copy.
		DontDestroyOnLoad(gameObject);
		
		if (!PlayerPrefs.HasKey("lin"))
			PlayerPrefs.SetInt("lin", 0);
		
		if (PlayerPrefs.GetInt("lin") == 1)
		{
		}
	}

	void Start ()
	{
		
	}
	
	void OnEnable()
	{
		// The first enabled instance claims Singleton, and any other instance destroys its own
		// object. That other instance still subscribes here and unsubscribes in OnDisable.
		if (Singleton == null)
			Singleton = this;
		if (Singleton != this)
			Destroy(gameObject);
		
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived; 
		
	}

	void OnDisable()
	{	
		if (Singleton == this)
			Singleton = null;
		
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
	}
	
	public void Login()
	{
		SA_Singleton <GooglePlayConnection>.Instance.connect();
	}
	
	public bool IsLoggedIn()
	{
		return login;
	}
	
	private void ActionConnectionResultReceived (GooglePlayConnectionResult result) 
	{
		if(result.IsSuccess) {
			login = true;
			Debug.Log("Connected");
			// Connection established
		} else {
			Debug.Log("Connection Failed: " + result.code.ToString());
		}
	}
	
	private void ProcessAuthentication(bool _success)
    {
        login = _success;
		if (_success)
		{
            Debug.Log("Authenticated, checking achievements");
			Social.LoadAchievements(ProcessLoadedAchievements);
			
			PlayerPrefs.SetInt("lin", 1);
        }
		else
		{
            Debug.Log("Failed to authenticate");
        }
    }
	
	private void ProcessLoadedAchievements(IAchievement[] achievements)
    {
		if (achievements.Length == 0)
		{
            Debug.LogError("Error: no achievements found");
        }
		else
		{
		    Debug.Log("Got " + achievements.Length + "achievements");
		}
    }
	
	public void PostAchievement(string _achievementID)
	{
		IAchievement achievement = Social.CreateAchievement();
		achievement.id = _achievementID;
		achievement.percentCompleted = 100;
		
		achievement.ReportProgress(result => 
		{
			if (result)
			{
				Debug.Log("Successfully reported progress");
				achieved = true;
			}
			else
			{
				Debug.LogError("Failed to report progress");
			}
		});
	}
	
	public void PostHighScores()
	{	
		if (!login)
		{
			Login();
			return;
		}
		
		long score = GetTotalScore();
		
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
				SA_Singleton <GooglePlayManager>.instance.submitScoreById(googleLeaderboard, score);
	}
	
	public void ShowLeaderboard()
	{	
		if (!login)
		{
			Login();
			
			// shownLeaderboard allows the self-call only the first time, so recursion stops after
			// one extra call for the life of this object.
			if (!shownLeaderboard)
			{
				shownLeaderboard = true;
				ShowLeaderboard();
			}
			
			return;
		}
		
		Debug.Log("SHOW ANDROID LEADERBOARD");
			
		// Submits the cached total first. The submit itself happens only while the connection
		// state is connected.
		PostHighScores();
		
		SA_Singleton <GooglePlayManager>.Instance.ShowLeaderBoardById(googleLeaderboard);
	}
	
	public static int GetLevelHighScore(string _world, int _level)
	{
		if (string.IsNullOrEmpty(_world)) return 0;
		
		// For example, world "ice" and level 3 give the key "ice_3_score". A missing key reads as
		// 0.
		string _key = _world + "_" + _level + "_score";
		if (!PlayerPrefs.HasKey(_key))
			return 0;
		
		Debug.Log("GET LEVELHIGHSCORE");
			
		return PlayerPrefs.GetInt(_key);
	}
	
	public bool SetLevelHighScore(string _world, int _level, int _score)
	{	
		if (string.IsNullOrEmpty(_world)) return false;
		
		int _oldScore = GetLevelHighScore(_world, _level);
		
		// Only a strictly lower score is rejected. An equal score is written again and returns
		// true.
		if (_oldScore > _score)
		{
			return false;
		}
		
		string _key = _world + "_" + _level + "_score";
		PlayerPrefs.SetInt(_key, _score);
		
		PlayerPrefs.Save();
		
		SetTotalScore();
		return true;
	}
	
	public int GetTotalScore()
	{	
		// If the total has never been stored, it is computed and saved without posting.
		if (!PlayerPrefs.HasKey("total_score")) SetTotalScore(false);
		return PlayerPrefs.GetInt ("total_score");
	}
	
	void SetTotalScore()
	{
		SetTotalScore(true);
	}
	
	void SetTotalScore(bool _canPost)
	{
		int _totalScore = 0;
		
		// Only the first four names are summed (k < 4), each over levels 0 to 8, which is 36 keys,
		// so "credits" scores never count.
		string[] _levelsNames = {"plains", "desert", "ice", "fire", "credits"};
		
		for (int k = 0; k < 4; k++)
		{
			for (int i = 0; i < 9; i++)
			{
				_totalScore += GetLevelHighScore(_levelsNames[k], i);	
			}
		}
		
		PlayerPrefs.SetInt("total_score", _totalScore);
		PlayerPrefs.Save();
		
		if (_canPost)
		{	
			// Requiring login here means a score change never starts the Login attempt that
			// PostHighScores would make.
			if (!login) return;
			PostHighScores();
		}
	}
}
