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

	/// <summary>
	/// For ("plains", 3) this gives level name "plains3", music "PlainsMusic" and sky "PlainsSky".
	/// An empty theme throws on theme[0].
	/// </summary>
	public static void LevelScene(string theme, int index)
	{
		Level level = Go("Level").Add<Level>(l =>
		{
			l.levelTheme = theme; l.levelIndex = index; l.levelName = theme + index; l.parTime = 10f;
			l.bgMusic = Sound(char.ToUpper(theme[0]) + theme.Substring(1) + "Music");
			l.skyMat = new Material();
			l.backgroundTexture = Texture(char.ToUpper(theme[0]) + theme.Substring(1) + "Sky");
			// The four ambient prefabs come from RegisterLevelPrefabs, which must have run first.
			l.plainsAmbientPrefab = Engine.Prefab("PlainsAmbient"); l.desertAmbientPrefab = Engine.Prefab("DesertAmbient");
			l.iceAmbientPrefab = Engine.Prefab("IceAmbient"); l.fireAmbientPrefab = Engine.Prefab("FireAmbient");
		});
		level.audioSource = level.gameObject.Source(level.bgMusic, true);

		GameObject items = Go("Items");
		// Coins sit at y -6, -18 and -30. The theme test is in the loop condition, so the credits
		// level gets none of these.
		for (int i = 0; i < 3 && theme != "credits"; i++) level.obstacles.Add(Coin(items, "Coin" + (i + 1), -6f - 12f * i));
		// Diamonds at -12, -24 and -36; each counts as both an end star and an obstacle.
		for (int i = 0; i < 3; i++)
		{
			Star gem = Star(items, "Diamond", -12f - 12f * i, false);
			level.endStars.Add(gem);
			level.obstacles.Add(gem);
		}
		// The main star lies at -48, below every other item, with its shine pulsing between 0.8
		// and 1.2 scale.
		Star main = Star(items, "MainStar", -48f, true);
		level.obstacles.Add(main);
		main.gameObject.Add<AnimateScale>(a => { a.scaler = main.shine.transform; a.minScale = 0.8f; a.maxScale = 1.2f; });
		// Credits finds "Items" by name, so the Items object above has to exist first.
		if (theme == "credits") Credits(level);
		else Hazards(level);
		Effects(level, index);

		LevelManager manager = Go("LevelManager").Add<LevelManager>(m =>
		{
			m.level = level; m.timeScore = 100;
			m.clapSound = Sound("Applause"); m.startMusic = Sound("StartMusic"); m.winMusic = Sound("WinMusic");
			m.startMusicVolume = 0.5f; m.winMusicVolume = 0.5f;
		});
		// Two sources on the manager: a looping one with no clip, and a separate music source.
		manager.audioSource = manager.gameObject.Source(null, true);
		manager.musicSource = manager.gameObject.Source();

		GameObject hud = Go("HUD");
		// The score label starts at "0", and the advertisement tween starts disabled.
		manager.levelHUD = hud.Add<LevelHUD>(h => { h.score = Label(hud, "ScoreLabel", "0"); h.advertisement = hud.Child<TweenAlpha>("Advertisement", t => t.enabled = false); });
		manager.winScreen = WinScreen(manager);
		// Pause writes manager.levelHUD.pauseButton, so the HUD must be assigned before this call.
		manager.pauseMenu = Pause(manager, level, hud);
	}

	/// <summary>
	/// Each coin scores 100 and has a 0.5 radius trigger sphere, a one-shot particle system and the
	/// Coin sound.
	/// </summary>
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
			// Every star scores 500 and is a level item. Only the one made with main set is the
			// main star.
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
			// The foreground's single tween scales it up from zero and starts disabled.
			w.tweeners = new List<UITweener> { foreground.Add<TweenScale>(t => { t.from = Vector3.zero; t.enabled = false; }) };
		});
		// Retry and Next are plain trigger boxes with behaviours, not UIButtons.
		Go("RetryButton", foreground).Box(150, 80, true).gameObject.Add<LevelRetryButton>(b => { b.foreground = foreground; b.levelManager = manager; });
		Go("NextButton", foreground).Box(150, 80, true).gameObject.Add<LevelNextButton>(b => b.levelManager = manager);
		Button(foreground, "LevelsButton", manager, "ExitToLevels");
		Button(foreground, "MenuButton", manager, "ExitToMenu");
		Button(foreground, "ShareVideoButton", manager, "ShareVideo");
		Go("EveryplayButton", foreground).Add<EveryPlayButton>();
		EveryplayShow show = Go("EveryplayShow", root).Add<EveryplayShow>();
		Button(show.gameObject, "ShowEveryplayButton", show, "ShowEveryplay");
		Button(show.gameObject, "ShareEveryplayButton", show, "ShareEveryplay");
		return win;
	}

	static PauseMenu Pause(LevelManager manager, Level level, GameObject hud)
	{
		GameObject root = Go("PauseMenu");
		PauseMenu pause = root.Add<PauseMenu>(p => { p.levelManager = manager; p.level = level; });
		// The pause button lives in the HUD rather than the pause panel, so hiding the panel
		// leaves the button in place.
		GameObject pauseButton = Go("PauseButton", hud);
		pauseButton.Box(80, 80, true);
		pauseButton.Add<PauseButton>(b => { b.buttonType = PauseButton.ButtonType.Pause; b.pauseMenu = pause; });
		// The same object is stored as both the HUD's pause button and the menu's own reference.
		manager.levelHUD.pauseButton = pause.levelPauseButtonGUI = pauseButton;
		GameObject panel = pause.pauseGUI = Go("PausePanel", root);
		pause.levelLabel = Label(panel, "LevelLabel");
		pause.powerSavingLabel = Label(panel, "PowerSavingLabel");
		pause.tiltSlider = Slider(panel, "TiltSlider");
		pause.tiltSlider.onChange.Add(new EventDelegate(pause, "TiltSliderUpdate"));
		pause.volumeSlider = Slider(panel, "VolumeSlider");
		pause.volumeSlider.onChange.Add(new EventDelegate(pause, "VolumeSliderUpdate"));
		PauseButtonOf(panel, "ResumeButton", PauseButton.ButtonType.Resume, pause);
		PauseButtonOf(panel, "PauseRetryButton", PauseButton.ButtonType.Retry, pause);
		UIButton quit = Button(panel, "QuitButton");
		// Button makes QuitButton first, with its collider, so PauseButtonOf reuses that child and
		// adds no second box. A tap then reaches PauseButton.Quit through the UIButton's onClick.
		quit.onClick.Add(new EventDelegate(PauseButtonOf(panel, "QuitButton", PauseButton.ButtonType.Menu, pause), "Quit"));
		Button(panel, "PowerSaverButton", pause, "TogglePowerSaver");
		// The panel, with its sliders and buttons, starts hidden.
		panel.SetActive(false);
		return pause;
	}

	static PauseButton PauseButtonOf(GameObject parent, string name, PauseButton.ButtonType type, PauseMenu pause)
	{
		// Transform.Find with a plain name searches only direct children of the panel.
		Transform t = parent.transform.Find(name);
		GameObject go = t != null ? t.gameObject : Go(name, parent);
		if (go.GetComponent<Collider>() == null) go.Box(150, 80, true);
		return go.Add<PauseButton>(b => { b.buttonType = type; b.pauseMenu = pause; });
	}

	/// <summary>The credits world: the credits pets stand beside the fall line, the credit coins
	/// and items lie on it.</summary>
	static void Credits(Level level)
	{
		PetWriterReader writer = Go("PetWriterReader").Add<PetWriterReader>(w => w.basePart = Engine.Prefab("PetPartTemplate").GetComponent<PetPart>());
		// One pet per Credits text asset at x -5, starting at y -8 and 12 lower each time (-8,
		// -20, -32 and so on).
		float y = -8;
		foreach (TextAsset file in Resources.LoadAll<TextAsset>("Credits"))
		{
			// Made as CreditsPet, so MakePet gives it neither the Pet tag nor a Rigidbody. A file
			// named "PremadeA" gives pet name "A".
			CreditsPet pet = MakePet<CreditsPet>("CreditsPet" + file.name, null, -5, y);
			pet.petName = file.name.Replace("Premade", "");
			pet.writeRead = writer;
			y -= 12;
		}
		GameObject items = GameObject.Find("Items");
		string[] credits = { "Design", "Art", "Code", "Sound" };
		// Credit coins lie at -3, -15, -27 and -39, and credit items at -9, -21, -33 and -45.
		for (int i = 0; i < credits.Length; i++)
		{
			Coin coin = Coin(items, "CreditCoin" + (i + 1), -3f - 12f * i);
			coin.isCredit = true;
			// Child runs the setup at once, so credits[i] is read while i still has this
			// iteration's value.
			coin.gameObject.Child<TextMesh>("CreditName", t => t.text = credits[i]);
			level.obstacles.Add(coin);
			GameObject item = Go("CreditItem" + (i + 1), items, 0, -9f - 12f * i);
			level.obstacles.Add(item.Add<CreditItem>(c =>
			{
				// Each credit item scores 250 and has a 1 by 1 trigger box.
				c.score = 250;
				c.creditCollider = item.Box(1, 1, true);
				c.meshRenderer = item.Add<MeshRenderer>();
				c.particle = item.Add<ParticleSystem>(p => { p.playOnAwake = false; p.loop = false; });
				c.audioSource = item.Source(Sound("Gem"));
			}));
		}
	}

	/// <summary>One of each hazard beside the fall line (x = 0), where steering reaches it.</summary>
	static void Hazards(Level level)
	{
		// Only the bomb, trampoline, airplane, cloud and storm cloud join level.obstacles. The
		// sun, whirlwind and cannon are placed but not listed.
		GameObject hazards = Go("Hazards");
		GameObject bomb = Go("Bomb", hazards, 4, -10);
		bomb.Box(1, 1, false);
		level.obstacles.Add(bomb.Add<Bomb>(b => { b.animationRoot = Go("BombBody", bomb); b.fallSpeed = 5f; b.startDistance = 3f; }));

		GameObject trampoline = Go("Trampoline", hazards, -4, -15);
		trampoline.Box(2, 0.5f, false);
		level.obstacles.Add(trampoline.Add<Trampoline>(t => { t.gAcceleration = -36f; t.vNaught = 18f; t.audioSource = trampoline.Source(Sound("Bounce")); }));

		GameObject sun = Go("Sun", hazards, -4, -20);
		sun.Add<SphereCollider>(c => c.radius = 0.5f);
		sun.Add<Sun>(x => { x.radius = 1.5f; x.rotateSpeed = 90f; x.radiusSpeed = 1f; });

		GameObject whirl = Go("WhirlWind", hazards, 4, -22);
		whirl.Box(2, 2, true);
		whirl.Add<WhirlWind>(w => w.dirtSplat = Engine.Prefab("DirtSplat"));

		GameObject plane = Go("Airplane", hazards, 3, -28);
		plane.Box(1.5f, 0.8f, false);
		level.obstacles.Add(plane.Add<Airplane>(a =>
		{
			// The airplane starts at its own position and ping-pongs 3 units to the right at the
			// same height.
			a.origin = new Vector3(3, -28, 0); a.goal = new Vector3(6, -28, 0); a.speed = 0.5f; a.distanceThreshold = 1f;
			a.currentPathType = Airplane.PathType.PingPong;
			a.boneAnimation = plane.Add<SmoothMoves.BoneAnimation>(b => b.clipNames = new[] { "flying", "flying_banking" });
		}));

		GameObject cannon = Go("Cannon", hazards, -5, -34);
		cannon.Source();
		GameObject barrel = Go("Barrel", cannon);
		Animation shot = barrel.Clips(0.5f, "Cannon");
		// The event fires at 0.25 s, halfway through the 0.5 s clip. It goes to the barrel's
		// object, where CannonEvent is added with the cannon.
		shot["Cannon"].clip.AddEvent(new AnimationEvent { time = 0.25f, functionName = "Fire" });
		Cannon gun = cannon.Add<Cannon>(c =>
		{
			c.bullet = Engine.Prefab("Bullet").GetComponent<Bullet>(); c.fireRatePerSecond = 0.5f; c.cannonAnimation = shot;
			c.cannonBarrel = barrel.transform; c.bulletStart = Go("BulletStart", barrel, 0, 1).transform; c.cannonFireClip = Sound("Cannon");
			c.distance = 5f; c.bulletSpeed = 5f;
		});
		barrel.Add<CannonEvent>(e => e.cannon = gun);

		GameObject cloud = Go("Cloud", hazards, -3, -3);
		cloud.Add<SkinnedMeshRenderer>();
		level.obstacles.Add(cloud.Add<Cloud>(c =>
		{
			c.cloudCollider = cloud.Box(2, 1, false);
			c.boneAnimation = cloud.Add<SmoothMoves.BoneAnimation>(b => b.clipNames = new[] { "Cloud0", "Cloud1", "Cloud2" });
		}));

		GameObject storm = Go("StormCloud", hazards, 5, -44);
		storm.Box(4, 4, true);
		level.obstacles.Add(storm.Add<StormCloud>(c => { c.lightning = Engine.Prefab("Lightning"); c.cloudSpeed = 1f; c.minLightningTime = 1f; c.maxLightningTime = 3f; c.killTime = 0.5f; }));

		// The walls are centred at y -25 and 70 tall, so they span y 10 down to -60, either side
		// of x 0.
		foreach (float x in new[] { -8.5f, 8.5f })
		{
			GameObject wall = Go(x < 0 ? "LeftWall" : "RightWall", hazards, x, -25);
			wall.layer = LayerMask.NameToLayer("Tile");
			wall.Box(1, 70, false);
			wall.Add<InvisibleWall>();
		}
	}

	/// <summary>The tutorial, the clouds and sky that move on their own, and in each world's last
	/// level the sky that follows the camera.</summary>
	static void Effects(Level level, int index)
	{
		GameObject tutorial = Go("Tutorial");
		tutorial.Add<Tutorial>(t =>
		{
			t.anim = tutorial.Clips(2f, "Tutorial_Tap", "Tutorial_Tilt", "Tutorial_Wipe", "Tutorial_Hold");
			t.tutorialAnimation = Go("TutorialAnimation", tutorial);
		});
		// The cast picks the Transform overload of Go, since a bare null would match both
		// overloads. The trigger is unparented at y -6.
		Go("TiltTutorialTrigger", (Transform)null, 0, -6).Add<TutorialTrigger>(t => t.triggerType = TutorialTrigger.TutorialType.Tilt).GetComponent<BoxCollider>().isTrigger = true;

		GameObject clouds = Go("Clouds");
		// One cloud per CloudMoveType, named after the type; only the RandomCloud one has
		// randomize set.
		foreach (CloudMovement.CloudMoveType type in System.Enum.GetValues(typeof(CloudMovement.CloudMoveType)))
		{
			GameObject c = Go(type + "Cloud", clouds, 0, -5);
			c.Add<CloudMovement>(m =>
			{
				m.currentCloudMovement = type; m.origin = new Vector3(-10, -5, 5); m.goal = new Vector3(10, -5, 5);
				m.speed = 0.1f; m.minSpeed = 0.05f; m.maxSpeed = 0.2f; m.minY = -10f; m.maxY = 0f; m.minZ = 2f; m.maxZ = 8f;
				m.minScale = 0.5f; m.maxScale = 1.5f; m.minAlpha = 0.3f; m.maxAlpha = 0.8f; m.fadeCurve = Curve(0.5f);
				m.randomize = type == CloudMovement.CloudMoveType.RandomCloud;
				m.cloudSprite = c.Add<tk2dSprite>(s => s.Collection = c.Add<tk2dSpriteCollectionData>(d => d.spriteNames = new[] { "Cloud1", "Cloud2" }));
			});
		}
		GameObject dayNight = Go("DayNightSky");
		dayNight.Add<DayNightSky>(d => { d.skyGradient = Texture("Sky1"); d.baseSky = new Material(); d.uiSprite = dayNight.Add<UISprite>(); d.timeInterval = 5f; });

		// Only index 11 levels, such as "plains11", get the following sky with its looping credits
		// music.
		if (index != 11) return;
		GameObject sky = Go("FollowSky");
		sky.Add<FollowSky>(f =>
		{
			f.audioSource = sky.Source(Sound("CreditsMusic"), true);
			f.followDistance = 2f; f.waitTime = 2f; f.transitionCurve = Curve(1f);
			f.spriteRenderer1 = sky.Child<SpriteRenderer>("Sky1"); f.spriteRenderer2 = sky.Child<SpriteRenderer>("Sky2");
			f.sprites = new List<Sprite> { Art("Sky1"), Art("Sky2") };
		});
	}

	static void RegisterLevelPrefabs()
	{
		// Each world gets an "<world>Ambient" prefab. Plains plays Birds, the others Wind, and
		// only Ice also gets SnowFollow.
		foreach (string world in new[] { "Plains", "Desert", "Ice", "Fire" })
		{
			string name = world;
			Engine.RegisterPrefab(name + "Ambient", () =>
			{
				GameObject go = Go(name + "Ambient");
				go.Source(Sound(name == "Plains" ? "Birds" : "Wind"));
				go.Add<AmbientNoise>(a => { a.minInterval = 1f; a.maxInterval = 4f; a.varyPitch = true; a.pitchMin = 0.8f; a.pitchMax = 1.2f; });
				if (name == "Ice") go.Add<SnowFollow>(f => f.followDistance = 5f);
				return go;
			});
		}
		Engine.RegisterPrefab("Lightning", () => Go("Lightning").Add<MeshFilter>(m => m.mesh = new Mesh()).gameObject);
		Engine.RegisterPrefab("Bullet", () =>
		{
			GameObject go = Go("Bullet");
			return go.Add<Bullet>(b =>
			{
				b.spriteRenderer = go.Add<SpriteRenderer>();
				b.sphereCollider = go.Add<SphereCollider>(c => c.radius = 0.3f);
				b.animator = go.Add<Animator>();
				b.animator.SetStateLength("CannonBallExplode", 1f);
			}).gameObject;
		});
		Engine.RegisterPrefab("DirtSplat", () =>
		{
			GameObject go = Go("DirtSplat");
			return go.Add<DirtSplat>(d =>
			{
				d.dirtRenderer = go.Add<MeshRenderer>();
				// One Eraser texture serves as both eraser fields, and one two-texture array fills
				// both sample fields. The fade curve falls from 1 to 0 over 0.5 s.
				d.eraserTexture = d.smallEraser = Texture("Eraser");
				d.fadeShader = Shader.Find("Dirt/Fade"); d.normalShader = Shader.Find("Dirt/Normal");
				d.introCurve = Curve(0.5f); d.fadeCurve = AnimationCurve.Linear(0, 1, 0.5f, 0);
				d.sampleTextures = d.smallSampleTextures = new[] { Texture("Dirt1"), Texture("Dirt2") };
			}).gameObject;
		});
	}
}
