/*
 * End-of-level screen. ShowWinScreen saves the collected gems, shows the stored high score, resets
 * the gems and tweens, and starts a score count-up. Update raises the displayed score each frame
 * until it reaches the player's score, then stops the gameplay recording. Start hides the screen
 * and takes the world and level index from the scene object named "Level".
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelWinScreen : MonoBehaviour
{

	public UILabel playerScoreLabel;
	public UILabel currentHighScoreLabel;
	public GameObject winForeground;

	public GameObject gem0;
	public GameObject gem1;
	public GameObject gem2;

	public GameObject highScoreBadge;
	public List<UITweener> tweeners;

	public string world;
	public int levelIndex;

	private int scoreCounter;
	private int playerScore;

	/// <summary>
	/// Points added per frame. ShowWinScreen recomputes it, so 150 is used only if counting starts
	/// some other way.
	/// </summary>
	private int scoreIncrementor = 150;

	private bool countScore;

	// Use this for initialization
	void Start ()
	{
		winForeground.SetActive(false);

		var level = GameObject.Find("Level").GetComponent<Level>();
		if (level)
		{
			world = level.levelTheme;
			levelIndex = level.levelIndex;
		}
	}

	//Update is called once per frame
	void Update ()
	{
		if (countScore)
		{
			scoreCounter += scoreIncrementor;

			// The counter can pass the target by up to one step, so it is clamped back to the
			// exact score before the label shows it.
			if (scoreCounter > playerScore)
			{
				countScore = false;
				scoreCounter = playerScore;

				// This is reached once per count, because countScore is cleared first.
				Everyplay.StopRecording();
			}

			
			playerScoreLabel.text = Scoring.FormatScore(scoreCounter);			
		}
	}

	public void ShowWinScreen(int _playerScore, bool hasGem0, bool hasGem1, bool hasGem2, string _levelTheme, int _levelIndex, bool _newHighScore)
	{
		scoreCounter = 0;

		MenuPrefs.SetDiamonds(_levelTheme, _levelIndex, hasGem0, hasGem1, hasGem2);

		winForeground.SetActive(true);
		currentHighScoreLabel.text = "" + HighScore.GetLevelHighScore(_levelTheme.ToLower(), _levelIndex);

		// The gems start at zero scale, presumably so the tweens can grow them. Only the gems that
		// were collected are enabled.
		gem0.transform.localScale = Vector3.zero;
		gem1.transform.localScale = Vector3.zero;
		gem2.transform.localScale = Vector3.zero;

		gem0.SetActive(hasGem0);
		gem1.SetActive(hasGem1);
		gem2.SetActive(hasGem2);

		foreach (var tween in tweeners)
		{
			tween.ResetToBeginning();
			tween.PlayForward();
		}

		highScoreBadge.SetActive(_newHighScore);

		playerScore = _playerScore;
		countScore = true;

		// This sizes the step so the count takes about 90 frames. For example, 9000 gives 100 per
		// frame. A score under 180 gives steps of 1 and counts one point per frame.
		scoreIncrementor = Mathf.Max(1, playerScore / 90);
	}

	public void HideWinScreen()
	{
		winForeground.SetActive(false);
	}
}
