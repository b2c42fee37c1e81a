// The "LoadingScreen" scene and the level scenes "<theme><index>": the level, its manager, HUD, win
// screen and pause menu, and its items laid down the pet's fall line.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	public static void LoadingScreen()
	{
		GameObject go = Go("LoadingScreen");
		go.Add<LoadingScreen>(l => { l.sprite = go.Child<UISprite>("LoadingSprite"); l.loadingTexture = Texture("Loading"); });
	}

	public static void LevelScene(string theme, int index)
	{
		Level level = Go("Level").Add<Level>(l =>
		{
			l.levelTheme = theme; l.levelIndex = index; l.levelName = theme + index; l.parTime = 10f;
			l.bgMusic = Sound(char.ToUpper(theme[0]) + theme.Substring(1) + "Music");
			l.skyMat = new Material();
		});
		level.audioSource = level.gameObject.Source(level.bgMusic, true);

		GameObject items = Go("Items");
		for (int i = 0; i < 3; i++) level.obstacles.Add(Coin(items, "Coin" + (i + 1), -6f - 12f * i));
		for (int i = 0; i < 3; i++)
		{
			Star gem = Star(items, "Diamond", -12f - 12f * i, false);
			level.endStars.Add(gem);
			level.obstacles.Add(gem);
		}
		level.obstacles.Add(Star(items, "MainStar", -48f, true));

		LevelManager manager = Go("LevelManager").Add<LevelManager>(m =>
		{
			m.level = level; m.timeScore = 100;
			m.clapSound = Sound("Applause"); m.startMusic = Sound("StartMusic"); m.winMusic = Sound("WinMusic");
			m.startMusicVolume = 0.5f; m.winMusicVolume = 0.5f;
		});
		manager.audioSource = manager.gameObject.Source(null, true);
		manager.musicSource = manager.gameObject.Source();

		GameObject hud = Go("HUD");
		manager.levelHUD = hud.Add<LevelHUD>(h => { h.score = Label(hud, "ScoreLabel", "0"); h.advertisement = hud.Child<TweenAlpha>("Advertisement", t => t.enabled = false); });
		manager.winScreen = WinScreen(manager);
		manager.pauseMenu = Pause(manager, level, hud);
	}

	static Coin Coin(GameObject parent, string name, float y)
	{
		GameObject go = Go(name, parent, 0, y);
		return go.Add<Coin>(c =>
		{
			c.score = 100;
			c.coinCollider = go.Add<SphereCollider>(s => { s.radius = 0.5f; s.isTrigger = true; });
			c.spriteRenderer = go.Add<SpriteRenderer>();
			c.animator = go.Add<Animator>();
			c.particle = go.Add<ParticleSystem>(p => { p.playOnAwake = false; p.loop = false; });
			c.audioSource = go.Source(Sound("Coin"));
		});
	}

	static Star Star(GameObject parent, string name, float y, bool main)
	{
		GameObject go = Go(name, parent, 0, y);
		return go.Add<Star>(s =>
		{
			s.isMain = main; s.isLevelItem = true; s.score = 500;
			s.sphereCollider = go.Add<SphereCollider>(c => { c.radius = 0.5f; c.isTrigger = true; });
			s.starParticleSystem = go.Child<ParticleSystem>("StarParticles");
			s.pickupParticleSystem = go.Child<ParticleSystem>("PickupParticles", p => { p.playOnAwake = false; p.loop = false; });
			s.starLight = go.Add<Light>();
			s.pickupSound = Sound("Gem");
			s.audioSource = go.Source();
			s.sprite = go.Child<SpriteRenderer>("Sprite").gameObject;
			s.shine = go.Child<SpriteRenderer>("Shine").gameObject;
		});
	}

	static LevelWinScreen WinScreen(LevelManager manager)
	{
		GameObject root = Go("WinScreen");
		GameObject foreground = Go("WinForeground", root);
		LevelWinScreen win = root.Add<LevelWinScreen>(w =>
		{
			w.winForeground = foreground;
			w.playerScoreLabel = Label(foreground, "WinScoreLabel");
			w.currentHighScoreLabel = Label(foreground, "HighScoreLabel");
			w.gem0 = Go("WinGem1", foreground); w.gem1 = Go("WinGem2", foreground); w.gem2 = Go("WinGem3", foreground);
			w.highScoreBadge = Go("HighScoreBadge", foreground);
			w.tweeners = new List<UITweener> { foreground.Add<TweenScale>(t => { t.from = Vector3.zero; t.enabled = false; }) };
		});
		Go("RetryButton", foreground).Box(150, 80, true).gameObject.Add<LevelRetryButton>(b => { b.foreground = foreground; b.levelManager = manager; });
		Go("NextButton", foreground).Box(150, 80, true).gameObject.Add<LevelNextButton>(b => b.levelManager = manager);
		Button(foreground, "LevelsButton", manager, "ExitToLevels");
		Button(foreground, "MenuButton", manager, "ExitToMenu");
		Button(foreground, "ShareVideoButton", manager, "ShareVideo");
		return win;
	}

	static PauseMenu Pause(LevelManager manager, Level level, GameObject hud)
	{
		GameObject root = Go("PauseMenu");
		PauseMenu pause = root.Add<PauseMenu>(p => { p.levelManager = manager; p.level = level; });
		GameObject pauseButton = Go("PauseButton", hud);
		pauseButton.Box(80, 80, true);
		pauseButton.Add<PauseButton>(b => { b.buttonType = PauseButton.ButtonType.Pause; b.pauseMenu = pause; });
		manager.levelHUD.pauseButton = pause.levelPauseButtonGUI = pauseButton;
		GameObject panel = pause.pauseGUI = Go("PausePanel", root);
		pause.levelLabel = Label(panel, "LevelLabel");
		pause.powerSavingLabel = Label(panel, "PowerSavingLabel");
		pause.tiltSlider = Slider(panel, "TiltSlider");
		pause.volumeSlider = Slider(panel, "VolumeSlider");
		pause.volumeSlider.onChange.Add(new EventDelegate(pause, "VolumeSliderUpdate"));
		PauseButtonOf(panel, "ResumeButton", PauseButton.ButtonType.Resume, pause);
		PauseButtonOf(panel, "PauseRetryButton", PauseButton.ButtonType.Retry, pause);
		UIButton quit = Button(panel, "QuitButton");
		quit.onClick.Add(new EventDelegate(PauseButtonOf(panel, "QuitButton", PauseButton.ButtonType.Menu, pause), "Quit"));
		Button(panel, "PowerSaverButton", pause, "TogglePowerSaver");
		panel.SetActive(false);
		return pause;
	}

	static PauseButton PauseButtonOf(GameObject parent, string name, PauseButton.ButtonType type, PauseMenu pause)
	{
		Transform t = parent.transform.Find(name);
		GameObject go = t != null ? t.gameObject : Go(name, parent);
		if (go.GetComponent<Collider>() == null) go.Box(150, 80, true);
		return go.Add<PauseButton>(b => { b.buttonType = type; b.pauseMenu = pause; });
	}
}
