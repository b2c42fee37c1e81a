/*
 * Plays the first plains level from the main menu with keys, taps, tilt and clicks, in a fresh
 * world for each test. The checks cover the start lockout, steering, flapping and stamina, pickups
 * and score, and what a win saves. Retry, next level, the pause menu and the par-time and
 * high-score rules are checked as well. The runs rest on fixed frame counts; for example, a tap
 * followed by 420 frames reaches the win.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : HostTest
{
	[Fact]
	public void TheFallStartsAfterTheLockoutAndTheControlsSteerAndFlap()
	{
		Pet pet = StartLevel("plains", 0);
		// A tap straight after the retry leaves the pet waiting; only input 20 frames later starts
		// the fall.
		Run("click PauseButton", "click PauseRetryButton", "tap");
		Assert.Equal(Pet.CurrentState.Waiting, pet.currentState);
		Run("frames 20", "key Space", "release Space", "frames 3");
		Assert.Equal(Pet.CurrentState.Idle, pet.currentState);
		Assert.True(pet.transform.position.y < 0);

		Run("key RightArrow", "frames 10");
		Assert.True(pet.transform.position.x > 1f);
		Run("release RightArrow", "key LeftArrow", "frames 20");
		Assert.True(pet.transform.position.x < -1f);
		Run("release LeftArrow");

		float y = pet.transform.position.y;
		// Holding up flaps, draining flapPower below its maximum, while the fall speed is held at
		// 5 and the stamina gauge shines.
		Run("key UpArrow", "frames 30");
		Assert.Equal(Pet.CurrentState.Flapping, pet.currentState);
		Assert.True(pet.flapPower < pet.maxFlapPower);
		Assert.Equal(5f, pet.fallSpeed);
		Assert.True(pet.staminaGauge.shiny.enabled);
		// After 100 more frames the power is spent, so the pet drops back to idle even though the
		// key is still held.
		Run("frames 100");
		Assert.False(pet.canFlap);
		Assert.Equal(Pet.CurrentState.Idle, pet.currentState);
		// A fresh press 30 frames after release still doesn't flap; 120 frames later the held key
		// flaps again.
		Run("release UpArrow", "frames 30", "key UpArrow", "frames 2");
		Assert.NotEqual(Pet.CurrentState.Flapping, pet.currentState);
		Run("frames 120");
		Assert.True(pet.canFlap);
		Assert.Equal(Pet.CurrentState.Flapping, pet.currentState);
		Run("release UpArrow");

		float x = pet.transform.position.x;
		Run("tilt 0.8 0", "frames 120");
		Assert.True(pet.transform.position.x > x + 0.5f);
		Assert.Equal(Scoring.FormatScore(pet.score), Find<UILabel>("ScoreLabel").text);
	}

	[Fact]
	public void CoinsAndGemsAddToTheScore()
	{
		Pet pet = StartLevel("plains", 0);
		Coin coin = Find<Coin>("Coin1");
		Level level = Find<Level>("Level");
		level.endStars[0].pickupParticleSystem = null;
		// The first coin is met within 40 frames of the tap: it gives 100 points and turns off its
		// sprite and collider.
		Run("tap", "frames 40");
		Assert.Equal(100, pet.score);
		Assert.False(coin.spriteRenderer.enabled || coin.coinCollider.enabled);
		Assert.Equal("100", Find<UILabel>("ScoreLabel").text);

		Run("frames 40");
		// The end star adds 500 more, for 600 in all. It is kept in levelStars, hides its sprite,
		// and plays its own sound and the pet's noise.
		Assert.Equal(600, pet.score);
		Assert.Single(pet.levelStars);
		Assert.Same(level.endStars[0], pet.levelStars[0]);
		Assert.False(level.endStars[0].sprite.activeSelf);
		Assert.True(level.endStars[0].audioSource.isPlaying);
		Assert.True(pet.petNoise.isPlaying);
	}

	[Fact]
	public void ReachingTheMainStarWinsAndSavesTheResult()
	{
		Pet pet = StartLevel("plains", 0);
		Run("tap", "frames 420");

		LevelWinScreen win = Find<LevelWinScreen>("WinScreen");
		Assert.Equal(Pet.CurrentState.Win, pet.currentState);
		Assert.True(win.winForeground.activeSelf && win.highScoreBadge.activeSelf);
		// The best score is saved under the level's key, and as the only score in this world it is
		// also the total.
		int best = PlayerPrefs.GetInt("plains_0_score");
		Assert.True(best > 2300);
		Assert.Equal(Scoring.FormatScore(best), win.playerScoreLabel.text);
		Assert.Equal(best, PlayerPrefs.GetInt("total_score"));
		Assert.Equal(3, PlayerPrefs.GetInt("CoinCount"));
		Assert.Equal(new[] { true, true, true }, MenuPrefs.GetLevelDiamonds("plains", 0));
		Assert.True(MenuPrefs.GetLevelsUnlock("plains")[1]);

		// Back on the main menu, the pet on show has the Rusty atlas head again, and the level
		// list shows three diamonds and level 1's button enabled.
		Run("click LevelsButton", "frames 20", "click PlainsButton", "frames 40");
		Assert.Equal("MainMenu", Engine.LoadedScene);
		Pet shown = Find<Pet>("Pet");
		Assert.Equal("Rusty Atlas_Head", Bone(shown, "Head").sprite.name);
		Assert.Equal(new Vector3(0.45f, 0.86f, 0), Bone(shown, "EarR").transform.localPosition);
		Assert.Equal("3", Find<UILabel>("PlainsDiamondsLabel").text);
		Assert.True(Find<LevelButton>("plains0").diamond3.enabled);
		Assert.True(Find<Collider>("plains1").enabled);
	}

	[Fact]
	public void RetryPutsTheLevelBackAndNextLoadsTheNextLevel()
	{
		Pet pet = StartLevel("plains", 0);
		Run("tap", "frames 300", "click RetryButton");
		Coin coin = Find<Coin>("Coin1");
		Assert.Equal(0, pet.score);
		Assert.Equal(Vector3.zero, pet.transform.position);
		Assert.Equal(Pet.CurrentState.Waiting, pet.currentState);
		Assert.True(coin.coinCollider.enabled && coin.spriteRenderer.enabled);
		Assert.True(Find<Level>("Level").endStars.All(s => s.sphereCollider.enabled));
		Assert.False(Find<LevelWinScreen>("WinScreen").winForeground.activeSelf);

		Run("frames 20", "tap", "frames 300");
		int coins = PlayerPrefs.GetInt("CoinCount");
		Run("click NextButton", "frames 20");
		Assert.Equal("plains1", Engine.LoadedScene);
		// Next loads plains1 without changing the coin count read before the click.
		Assert.Equal(coins, PlayerPrefs.GetInt("CoinCount"));
		Assert.Equal(Pet.CurrentState.Waiting, pet.currentState);
	}

	[Fact]
	public void ThePauseMenuStopsTimeAndItsButtonsWork()
	{
		Pet pet = StartLevel("plains", 0);
		Run("tap", "frames 20", "click PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("PLAINS 1", Find<UILabel>("LevelLabel").text);
		float y = pet.transform.position.y;
		Run("frames 30");
		Assert.Equal(y, pet.transform.position.y);

		// A volume slider at 0.4 sets and saves a volume of 0.4; a tilt slider at 0.5 sets and
		// saves a tilt speed of 3.
		Run("slide VolumeSlider 0.4", "slide TiltSlider 0.5", "click ResumeButton", "frames 5");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.4f, AudioListener.volume);
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("volume"));
		Assert.Equal(3f, pet.tiltSpeed);
		Assert.Equal(3f, PlayerPrefs.GetFloat("tilt"));
		Assert.Equal(Pet.CurrentState.Idle, pet.currentState);
		Assert.True(pet.transform.position.y < y);

		Run("click PauseButton", "click PowerSaverButton");
		Assert.Equal(30, Application.targetFrameRate);
		Run("click PowerSaverButton");
		Assert.Equal(60, Application.targetFrameRate);
		// Retry from the pause menu also restores a time scale of 1, without which the next run
		// couldn't move.
		Run("click PauseRetryButton");
		Assert.Equal(Vector3.zero, pet.transform.position);
		Assert.Equal(Pet.CurrentState.Waiting, pet.currentState);
		Assert.Equal(1f, Time.timeScale);
		Run("frames 20", "tap", "frames 420");
		Assert.Equal("2,831", Find<UILabel>("WinScoreLabel").text);

		// Quitting from pause leaves no recording running, restores time, and puts the menu camera
		// at the same y of -40 that GoToMenu with GameType gives.
		Run("click RetryButton", "click PauseButton", "click QuitButton", "frames 20");
		Assert.Equal("MainMenu", Engine.LoadedScene);
		Assert.False(Everyplay.IsRecording());
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(-40f, Find<Transform>("MenuCamera").position.y);

		Run("click PlainsButton", "frames 40", "click plains0", "frames 20");
		Find<LevelManager>("LevelManager").ExitToMenu();
		Run("frames 2");
		Assert.Equal("MainMenu", Engine.LoadedScene);
	}

	[Fact]
	public void ParTimeHighScoreAndStaminaRules()
	{
		Pet pet = StartLevel("plains", 0);
		LevelManager manager = Find<LevelManager>("LevelManager");
		// The par boundary lies between 10 and 10.1 seconds, and exactly 10 counts as under par.
		Assert.True(manager.IsUnderParTime(10f));
		Assert.False(manager.IsUnderParTime(10.1f));
		Assert.Equal(250, manager.UnderParScoring(7.5f));

		HighScore high = HighScore.Singleton;
		// A lower score doesn't replace a saved one, and the total of 350 is ice's 300 plus
		// desert's 50, without the fire entry.
		Assert.True(high.SetLevelHighScore("ice", 8, 300));
		Assert.False(high.SetLevelHighScore("ice", 8, 200));
		Assert.Equal(300, HighScore.GetLevelHighScore("ice", 8));
		Assert.True(high.SetLevelHighScore("fire", 9, 1000));
		Assert.True(high.SetLevelHighScore("desert", 0, 50));
		Assert.Equal(350, high.GetTotalScore());

		Run("tap", "frames 5");
		// With almost no power left, 10 frames of flapping spend it and flapping stops.
		pet.flapPower = 0.05f;
		Run("key UpArrow", "frames 10");
		Assert.False(pet.canFlap);
		// With power nearly full, flapping still hasn't returned after 10 frames and only does
		// after 30 more.
		pet.flapPower = pet.maxFlapPower - 0.5f;
		Run("frames 10");
		Assert.NotEqual(Pet.CurrentState.Flapping, pet.currentState);
		Run("frames 30");
		Assert.Equal(Pet.CurrentState.Flapping, pet.currentState);
	}
}
