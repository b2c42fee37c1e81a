/*
 * Gives the level code one place to set the score label text and to show or hide the pause button.
 */
using UnityEngine;

public class LevelHUD : MonoBehaviour {
	
	public UILabel score;
	public UITweener advertisement;
	public GameObject pauseButton;
	
	public void SetScoreLabel(string _score){
		score.text = _score;
	}

	public void ShowPauseButton() {
		pauseButton.SetActive(true);
	}

	public void HidePauseButton() {
		pauseButton.SetActive(false);
	}
}
