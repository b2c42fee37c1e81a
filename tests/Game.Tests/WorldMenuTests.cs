/*
 * Checks the world and level select menus: what LevelSelectManager shows from saved unlocks, gems
 * and scores, and how switching worlds swaps grids, sky and music. It also checks how a level
 * button loads its level and the star thresholds that unlock worlds. Progress is saved before the
 * menu loads, and MainMenu is loaded again after changes so the menu reads them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldMenuTests : HostTest
{
	/// <summary>
	/// Marks levels 0 through upTo of a world as unlocked, inclusive, so Unlock("desert", 7)
	/// unlocks eight levels.
	/// </summary>
	void Unlock(string world, int upTo)
	{
		for (int i = 0; i <= upTo; i++) PlayerPrefs.SetInt(world + "_" + i + "_unlocked", 1);
	}

	[Fact]
	public void TheWorldMenuShowsGemsUnlocksAndEachWorldsGridSkyAndMusic()
	{
		SavePrefs(() =>
		{
			Unlock("plains", 11); Unlock("desert", 7);
			MenuPrefs.SetDiamonds("plains", 2, true, true, false);
			PlayerPrefs.SetInt("plains_2_score", 1234);
		});
		StartAtMainMenu();
		LevelSelectManager menu = Find<LevelSelectManager>("LevelSelect");

		Assert.Equal("2", menu.plainsDiamonds.text);
		// The saved score of 1234 is shown with a thousands separator.
		Assert.Equal("1,234", menu.totalScoreLabel.text);
		Assert.True(menu.desertButtonCollider.enabled && menu.iceButtonCollider.enabled);
		Assert.False(menu.fireButtonCollider.enabled);
		Assert.Equal(Color.white, menu.desertPortrait.color);

		Run("click WorldsButton", "click PlainsButton", "frames 40");
		Assert.True(menu.plainsGrid.activeSelf);
		Assert.False(menu.desertGrid.activeSelf || menu.iceGrid.activeSelf || menu.fireGrid.activeSelf || menu.settingsGrid.activeSelf);
		// Choosing plains shows only its grid, puts its sky on the skybox, brings the levels music
		// up to full and silences the main music.
		Assert.Same(menu.plainsSky, RenderSettings.skybox.GetTexture("_FrontTex"));
		Assert.Equal("PlainsMusic", menu.levelsMusic.clip.name);
		Assert.True(menu.levelsMusic.isPlaying);
		Assert.Equal(menu.maxVolume, menu.levelsMusic.volume);
		Assert.Equal(0f, menu.mainMusic.volume);
		Assert.Equal(0.6f, menu.plainsNoises.GetComponentInChildren<AudioSource>().volume, 3);
		LevelButton plains2 = Find<LevelButton>("plains2");
		Assert.True(plains2.diamond1.enabled && plains2.diamond2.enabled && !plains2.diamond3.enabled);

		Run("click DesertButton", "frames 40");
		Assert.True(menu.desertGrid.activeSelf && !menu.plainsGrid.activeSelf);
		// Desert levels 0 to 7 are unlocked, so desert7 is clickable and desert8 is not.
		Assert.True(Find<Collider>("desert7").enabled);
		Assert.False(Find<Collider>("desert8").enabled);

		Run("click WorldBackButton", "frames 40");
		Assert.Equal(menu.maxVolume, menu.mainMusic.volume);
		Assert.Equal(0f, menu.levelsMusic.volume);
		// A short visit to the desert followed by going back leaves the main noises at 0.6 and the
		// desert noises silent.
		Run("click DesertButton", "frames 10", "click WorldBackButton", "frames 40");
		Assert.Equal(0.6f, menu.mainNoises.GetComponentInChildren<AudioSource>().volume, 3);
		Assert.Equal(0f, menu.desertNoises.GetComponentInChildren<AudioSource>().volume);

		// Entering level select directly creates a new LevelSelectManager, so it is found again;
		// its desert animator is in the Unlock state.
		MenuManager.GoToLevelSelect("ice");
		Run("frames 5");
		menu = Find<LevelSelectManager>("LevelSelect");
		Assert.Equal("Unlock", menu.desertAnimator.CurrentState);
		Assert.True(menu.desertAnimator.gameObject.activeSelf);
		Assert.Equal(9, MenuPrefs.GetPreviousStarCount());
	}

	[Fact]
	public void AnUnlockedLevelButtonLoadsItsLevelThroughTheLoadingScreen()
	{
		SavePrefs(() => Unlock("plains", 3));
		Pet pet = StartAtMainMenu();
		// plains11 is locked because only levels 0 to 3 are unlocked, so the click leaves the
		// scene at MainMenu.
		Run("click PlainsButton", "frames 40", "click plains11", "frames 10");
		Assert.Equal("MainMenu", Engine.LoadedScene);

		// An unlocked level loads its own scene, and the loading screen is gone within 10 frames.
		// The level gets the theme, the index and the same pet from the menu, placed at the origin
		// and waiting.
		Run("click plains3", "frames 10");
		Assert.Equal("plains3", Engine.LoadedScene);
		Assert.Null(Object.FindObjectOfType<LoadingScreen>());
		Level level = Find<Level>("Level");
		Assert.Equal("plains", level.levelTheme);
		Assert.Equal(3, level.levelIndex);
		Assert.Same(pet, level.pet);
		Assert.NotNull(Object.FindObjectOfType<LevelManager>());
		Assert.Equal(Vector3.zero, pet.transform.position);
		Assert.Equal(Pet.CurrentState.Waiting, pet.currentState);
	}

	[Fact]
	public void WorldUnlockThresholdsAndLevelButtonLocking()
	{
		SavePrefs(() => Unlock("plains", 7));
		StartAtMainMenu();
		// Desert, ice and fire open at 9, 18 and 27 stars respectively.
		foreach (var step in new[] { new { world = "desert", count = 9 }, new { world = "ice", count = 18 }, new { world = "fire", count = 27 } })
		{
			Engine.LoadScene("MainMenu");
			Assert.False(MenuPrefs.GetWorldUnlock(step.world));
			// Unlocks levels in order, twelve per world, across plains, desert and then ice, until
			// the star count reaches the threshold. Here i / 12 picks the world and i % 12 the
			// level, so i = 13 unlocks desert level 1.
			for (int i = 0; MenuPrefs.GetStarCount() < step.count; i++) MenuPrefs.SetLevelUnlock(new[] { "plains", "desert", "ice" }[i / 12], i % 12);
			// Reloading MainMenu makes the menu check the unlock again.
			Engine.LoadScene("MainMenu");
			Assert.True(MenuPrefs.GetWorldUnlock(step.world));
		}

		LevelButton button = Find<LevelSelectManager>("LevelSelect").fireButtons[5];
		button.label.text = "6";
		// SetLocked(true) keeps the collider on, the unlocked sprite and the label text.
		// SetLocked(false) turns the collider off, shows the locked sprite and clears the label.
		button.SetLocked(true);
		Assert.True(button.collider.enabled);
		Assert.Same(button.unlockedSprite, button.mainSprite.sprite2D);
		Assert.Equal("6", button.label.text);
		button.SetLocked(false);
		Assert.False(button.collider.enabled);
		Assert.Same(button.lockedSprite, button.mainSprite.sprite2D);
		Assert.Equal("", button.label.text);
	}
}
