using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {

	public delegate void LevelReset();
	public static event LevelReset OnLevelReset;
	public bool resetPosition = true;

	public LevelWinScreen winScreen;
	public LevelHUD levelHUD;

	public PauseMenu pauseMenu;

	public Level level;
	public bool levelWin;
	public bool levelStart;
	public bool newHighScore;
	public int timeScore;
	
	int finalScore;
	
	public AudioSource musicSource;
	public AudioSource audioSource;
	
	public AudioClip clapSound;
	public float clapVolume = 0.2f;
	public float bgMusicVolume = 0.5f;

	public AudioClip startMusic, winMusic;
	public float startMusicVolume, winMusicVolume;

	float timePast;
	float waitSplatTime;

	void Awake(){
		GameTypes.currentGameType = GameTypes.GameType.Levels;
		if(level == null){
			level = GameObject.Find("Level").GetComponent<Level>();
		}
		if(level != null && level.pet != null){
			level.pet.transform.position = Vector3.zero;
		}
	}

	// Use this for initialization
	void Start () {
		GameObject petClone = GameObject.Find("Pet(Clone)");
		if(petClone) {
			Destroy(petClone);
		}
		if(level == null) {
			return;
		}
		if(level.bgMusic != null){
			audioSource.volume = bgMusicVolume;
			audioSource.clip = level.bgMusic;
			audioSource.enabled = true;
			audioSource.Play();
		}		 
		if(level.pet == null){
			level.pet = GameObject.Find("Pet").GetComponent<Pet>();
		}
		
		StartRecording();
	}
	void OnEnable(){
		if(level.pet != null){
			level.pet.ResetPet();
			level.pet.currentState = Pet.CurrentState.Waiting;
			level.pet.transform.position = Vector3.zero; 
		}
		StartCoroutine("CorrectPet");
	}
	// Update is called once per frame
	void Update () {
		if(level.pet == null) {
			return;
		}

		if(levelHUD != null){
			levelHUD.SetScoreLabel(Scoring.FormatScore(level.pet.score));
		}
		

		if(level.pet.currentState == Pet.CurrentState.Splat){
			Debug.Log("SPLATTED");
			//hide the pause button
			levelHUD.HidePauseButton();
			waitSplatTime += Time.deltaTime;
			audio.pitch = Mathf.Lerp(1f, 0.2f, waitSplatTime / 0.5f);
			if(waitSplatTime > 0.5f) {
				waitSplatTime = 0f;
				ReloadLevel();
			}
		}
		else if(level.pet.currentState == Pet.CurrentState.Waiting && resetPosition) {
			level.pet.transform.position = Vector3.zero;
		}
		else {
			foreach(Star _star in level.pet.levelStars) {
				if(_star.isMain) {
					WinSequence();
					break;
				}
			}
			UpdateTime();
		}
	}

	bool CheckForStart(){

		if(Input.anyKey || Input.touchCount > 0){
			return true;
		}
		else{
			return false;
		}
	}

	void WinSequence(){

		//need to say level win when the pet has all three stars and hits the red star. 
		if(!levelWin) {

			if(level.pet == null) {
				Debug.Log("Level pet is null");
				return;
			}
			level.pet.canDive = false;
			level.pet.currentState = Pet.CurrentState.Win;
			//set the calculations to the end.
			if(levelHUD == null) {
				return;
			}

			levelHUD.HidePauseButton();
			levelHUD.score.gameObject.SetActive(false);

			finalScore = level.pet.score;
			//find now many coins are not in world

			int coinsCollect = 0;

			for(int x = 0; x < level.obstacles.Count; x++) {
				if(level.obstacles[x] is Coin) {
					Coin coin = (Coin) level.obstacles[x];
					if(coin.spriteRenderer.enabled == false) {
						coinsCollect++;

					}
					
				}
			}
			MenuPrefs.AddCoins(coinsCollect);
			
			//calculate the changed time
			if(IsUnderParTime(timePast)) {
				finalScore = level.pet.score + UnderParScoring(timePast);
			}

			//has high score
			if(HighScore.Singleton != null) {
				newHighScore = HighScore.Singleton.SetLevelHighScore(level.levelTheme.ToLower(), level.levelIndex, finalScore);
			}
			//set the win screen
			try{
				winScreen.ShowWinScreen(finalScore, HasStar(level.endStars[0]), 
				HasStar(level.endStars[1]), HasStar(level.endStars[2]), level.levelTheme, level.levelIndex, newHighScore);
			}
			catch(System.ArgumentOutOfRangeException){
				winScreen.ShowWinScreen(finalScore, false, false, false, level.levelTheme, level.levelIndex, newHighScore);
			}

			//set the audio stuff
			if(audioSource != null) {
				audioSource.Stop();
				audioSource.volume = clapVolume;
				audioSource.clip = clapSound;
				audioSource.loop = false;
				audioSource.Play();
			}
			if(musicSource != null){
				musicSource.volume = startMusicVolume;
				musicSource.loop = false;
				musicSource.clip = startMusic;
				musicSource.Play();
			}

			levelWin = true;
			int _nextLevel = level.levelIndex + 1;

			//unlock the levels
			MenuPrefs.SetLevelUnlock(level.levelTheme, _nextLevel);
		}
		else {
			//play the music if it is not playing
			level.pet.currentState = Pet.CurrentState.Win;

			if(!musicSource.isPlaying){
				musicSource.loop = true;
				musicSource.volume = winMusicVolume;
				musicSource.clip = winMusic;
				musicSource.Play();
			}
		}
	}

	bool HasStar(Star _star){
		if(_star != null) {
			return level.pet.levelStars.Contains(_star);
		}
		else {
			return false;
		}
	}

	public void LoadNextLevel(){
		levelStart = false;
		audioSource.volume = bgMusicVolume;
		audioSource.clip = level.bgMusic;
		audioSource.loop = true;
		audioSource.Stop();
		musicSource.Stop();
		Everyplay.StopRecording();
		string levelString = level.levelTheme + (level.levelIndex + 1);
		LoadingScreen.loadLevel = levelString;
		LoadingScreen.levelTheme = level.levelTheme;
		Application.LoadLevel("LoadingScreen");
	}

	public bool IsUnderParTime(float _time){
		return (_time - level.parTime) <= 0;
	}

	public int UnderParScoring(float _time){
		return (int) (Mathf.Abs(level.parTime - _time) * timeScore);
	}

	public void ReloadLevel(){
		StartRecording();
		levelWin = false;
		timePast = 0.0f;
		level.ResetLevel();
		
		if(OnLevelReset != null)
		{
			OnLevelReset();
		}
		//play the music
		levelHUD.ShowPauseButton();
		levelHUD.score.gameObject.SetActive(true);
		audioSource.pitch = 1.0f;
		audioSource.loop = true;
		if(audioSource.clip != null && audioSource.clip.name == "Applause") {
			audioSource.Stop();
		}
		musicSource.Stop();
		audioSource.volume = bgMusicVolume;
		audioSource.clip = level.bgMusic;
		audioSource.Play();
		level.pet.transform.position = Vector3.zero;
	}

	public void UpdateTime(){
		if(level.pet.currentState != Pet.CurrentState.Waiting && level.pet.currentState != Pet.CurrentState.Splat){
			if(!pauseMenu.isPaused && !levelWin) {
				timePast += Time.smoothDeltaTime;
			}
		}
	}

	public void ExitToMenu(){
		Everyplay.StopRecording();
		MenuManager.GoToMenu(MenuManager.FirstMenu.GameType);

	}
	
	public void ExitToLevels(){
		Everyplay.StopRecording();
		MenuManager.GoToLevelSelect(level.levelTheme);
	}

	void OnApplicationQuit(){
		audioSource.Stop();
	}

	public void StartRecording(){
		Everyplay.StartRecording();
	}

	public void StopRecording(){
		Everyplay.StopRecording();
	}

	public void ShareVideo(){
		string _metaTitle = "Sky Pets - " + finalScore + " Points on " + level.levelTheme + " " + level.levelIndex;
		string _description = "Sky Pets gameplay!";

		#if UNITY_ANDROID
		_description += " Android Link";
		#endif
		
		#if UNITY_IPHONE
		_description += " iOS Link";
		#endif
		
		Everyplay.StopRecording();
		Everyplay.SetMetadata("score", finalScore);
		Everyplay.SetMetadata("time", timePast);
		Everyplay.SetMetadata("title", _metaTitle);
		Everyplay.SetMetadata("description", _description);
		Everyplay.ShowSharingModal();
	}
	
	IEnumerator CorrectPet(){

		yield return new WaitForSeconds(0.5f);

		if(level.pet != null) {
			level.pet.transform.position = Vector3.zero;
		}
	}
}
