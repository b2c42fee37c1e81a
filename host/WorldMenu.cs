// The world menu (level select) in the "MainMenu" scene: HighScore, LevelSelectManager with its
// worlds, music, ambience and twelve level buttons per world.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	/// <summary>
	/// NewWorld registers scenes named from these, each world plus 0 to 11 ("plains0" to
	/// "plains11"), the same names Grid gives the level buttons.
	/// </summary>
	public static readonly string[] Worlds = { "plains", "desert", "ice", "fire" };

	static void HighScoreObject()
	{
		HighScore high = Go("HighScore").Add<HighScore>();
		Inspector(high, "googleLeaderboard", "leaderboard_total_score");
	}

	static LevelSelectManager WorldMenu(Pet pet)
	{
		GameObject root = Go("LevelSelect", (Transform)null, 0, -40);
		LevelSelectManager menu = root.Add<LevelSelectManager>();
		menu.skyMat = new Material();
		menu.plainsSky = Texture("PlainsSky"); menu.desertSky = Texture("DesertSky"); menu.iceSky = Texture("IceSky"); menu.fireSky = Texture("FireSky");
		menu.plainsMusic = Sound("PlainsMusic"); menu.desertMusic = Sound("DesertMusic"); menu.iceMusic = Sound("IceMusic"); menu.fireMusic = Sound("FireMusic");
		// The main music loops MenuMusic at the manager's maxVolume and plays on awake; the levels
		// music source is made with no clip.
		menu.mainMusic = Go("MainMusic", root).Source(Sound("MenuMusic"), true);
		menu.mainMusic.volume = menu.maxVolume;
		menu.mainMusic.playOnAwake = true;
		menu.levelsMusic = Go("LevelsMusic", root).Source(null, true);
		menu.mainNoises = Noises(root, "MainNoises", "Birds", false);
		// Noises makes exactly one child, named with "Loop" added, so GetChild(0) is the Birds
		// source. This group is the only one made non-looping, and its AmbientNoise is given a 1
		// to 3 second interval.
		menu.mainNoises.transform.GetChild(0).gameObject.Add<AmbientNoise>(a => { a.minInterval = 1f; a.maxInterval = 3f; });
		menu.plainsNoises = Noises(root, "PlainsNoises", "Wind");
		menu.desertNoises = Noises(root, "DesertNoises", "Wind");
		menu.iceNoises = Noises(root, "IceNoises", "Wind");
		menu.fireNoises = Noises(root, "FireNoises", "Wind");

		GameObject worlds = Go("Worlds", root);
		// This UICenterOnChild is kept as menu.child, and each page dot below also uses it as its
		// center.
		menu.child = worlds.Add<UICenterOnChild>();
		worlds.Add<ConstrainMenu>(c => c.scrollView = worlds.Add<UIPanel>());
		worlds.Add<LevelNipples>(n => n.activeNipple = Go("PageDot", root).transform);
		// The Worlds object already has the UIPanel made for ConstrainMenu when UIScrollView is
		// added, and the scroll view works within that panel.
		worlds.Add<ScrollSound>(s => { s.audioClip = Sound("Scroll"); s.scrollView = worlds.Add<UIScrollView>(); s.delta = 10f; });
		// Plains is built by hand and not through World. Its button is left enabled, and it has no
		// portrait, animator, lock or cloud label. The other three start in the locked look that
		// World gives them.
		menu.plainsWorld = Go("PlainsWorld", worlds).transform;
		Button(menu.plainsWorld.gameObject, "PlainsButton", menu, "PlainsPressed");
		menu.desertWorld = World(worlds, menu, "Desert", out menu.desertButtonCollider, out menu.desertPortrait, out menu.desertAnimator, out menu.desertLock, out menu.desertCloudLabel);
		menu.iceWorld = World(worlds, menu, "Ice", out menu.iceButtonCollider, out menu.icePortrait, out menu.iceAnimator, out menu.iceLock, out menu.iceCloudLabel);
		menu.fireWorld = World(worlds, menu, "Fire", out menu.fireButtonCollider, out menu.firePortrait, out menu.fireAnimator, out menu.fireLock, out menu.fireCloudLabel);
		Button(worlds, "SettingsButton", menu, "SettingsPressed");
		Button(root, "WorldBackButton", menu, "BackPressed").gameObject.Add<ManualAnchor>(a => { a.twoThreePos = -280; a.threeFourPos = -300; a.nineSixteenPos = -240; a.tenSixteenPos = -260; });
		// Each world gets one dot, named from the world object, as "PlainsWorldDot" or
		// "DesertWorldDot". Each lambda captures its own world, since foreach makes a new variable
		// on every pass.
		foreach (Transform world in new[] { menu.plainsWorld, menu.desertWorld, menu.iceWorld, menu.fireWorld })
			Go(world.name + "Dot", root).Add<Nipple>(n => { n.target = world; n.center = menu.child; }).gameObject.Box(30, 30, true);
		Button(root, "HighScoresButton", menu, "ShowHighScores");
		menu.androidHighScoreLogin = Go("AndroidLoginPopup", root);
		Button(menu.androidHighScoreLogin, "AndroidLoginButton", menu, "AndroidLogin");
		// The Android login popup is hidden after its button is added.
		menu.androidHighScoreLogin.SetActive(false);

		menu.plainsDiamonds = Label(root, "PlainsDiamondsLabel"); menu.desertDiamonds = Label(root, "DesertDiamondsLabel");
		menu.iceDiamonds = Label(root, "IceDiamondsLabel"); menu.fireDiamonds = Label(root, "FireDiamondsLabel");
		menu.totalScoreLabel = Label(root, "TotalScoreLabel");

		menu.plainsGrid = Grid(root, "plains", out menu.plainsButtons);
		menu.desertGrid = Grid(root, "desert", out menu.desertButtons);
		menu.iceGrid = Grid(root, "ice", out menu.iceButtons);
		menu.fireGrid = Grid(root, "fire", out menu.fireButtons);
		menu.settingsGrid = Go("SettingsGrid", root).Inactive();
		// The credits button is named "credits0", like the scene NewWorld registers for it, and is
		// built as level 0 of "credits".
		LevelButtonOn(Go("credits0", menu.settingsGrid), "credits", 0);
		// This LevelButton is inactive and gets none of the setup that LevelButtonOn gives. The
		// endless button uses it only to call Transition("EndlessMode") on click.
		LevelButton endlessLevel = Go("EndlessLevel", menu.settingsGrid).Inactive().Add<LevelButton>();
		UIButton endless = Button(menu.settingsGrid, "EndlessButton");
		endless.gameObject.Add<LoadingButton>(b => { b.loadLevel = "EndlessMode"; b.levelTheme = "plains"; });
		endless.onClick.Add(new EventDelegate(() => endlessLevel.Transition("EndlessMode")));
		return menu;
	}

	static GameObject Noises(GameObject parent, string name, string clip, bool loop = true)
	{
		GameObject group = Go(name, parent);
		// The one child gets the clip and a volume of 0.6. Loop defaults to true, so only a caller
		// that passes false gets a non-looping group.
		Go(name + "Loop", group).Source(Sound(clip), loop).volume = 0.6f;
		return group;
	}

	static Transform World(GameObject worlds, LevelSelectManager menu, string world, out BoxCollider button, out UI2DSprite portrait,
		out Animator animator, out GameObject lockObject, out UILabel cloudLabel)
	{
		GameObject item = Go(world + "World", worlds);
		UIButton b = Button(item, world + "Button", menu, world + "Pressed");
		button = b.GetComponent<BoxCollider>();
		// A world made here starts locked: its button's collider is off, the button shows Disabled
		// and the portrait is grey. The Unlock animator state is given a length of 1 second.
		button.enabled = false;
		b.state = UIButtonColor.State.Disabled;
		portrait = item.Child<UI2DSprite>(world + "Portrait", p => p.color = Color.grey);
		animator = item.Child<Animator>(world + "Unlock");
		animator.SetStateLength("Unlock", 1f);
		lockObject = Go(world + "Lock", item);
		cloudLabel = Label(item, world + "CloudLabel");
		return item.transform;
	}

	static GameObject Grid(GameObject parent, string world, out List<LevelButton> buttons)
	{
		// The grid name capitalises the world's first letter, so "plains" gives "PlainsGrid". An
		// empty world name would throw at world[0].
		GameObject grid = Go(char.ToUpper(world[0]) + world.Substring(1) + "Grid", parent);
		// Twelve buttons at four per line fill three rows, and the grid stays hidden once they are
		// built.
		grid.Add<UIGrid>(g => g.maxPerLine = 4);
		buttons = new List<LevelButton>();
		for (int i = 0; i < 12; i++) buttons.Add(LevelButtonOn(Go(world + i, grid), world, i));
		grid.SetActive(false);
		return grid;
	}

	static LevelButton LevelButtonOn(GameObject go, string world, int index)
	{
		go.Box(150, 150, true);
		return go.Add<LevelButton>(b =>
		{
			b.worldName = world; b.levelIndex = index;
			b.unlockedSprite = Art("LevelUnlocked"); b.lockedSprite = Art("LevelLocked");
			b.mainSprite = go.Add<UI2DSprite>();
			b.diamond1 = go.Child<UISprite>("Gem1"); b.diamond2 = go.Child<UISprite>("Gem2"); b.diamond3 = go.Child<UISprite>("Gem3");
			// The label shows the index plus one, so "plains0" reads 1 and "plains11" reads 12.
			b.label = Label(go, go.name + "Label", "" + (index + 1));
		});
	}
}
