/*
 * Checks the splash scene. After 130 frames it has loaded MainMenu, counted one opening, set 60
 * fps and written zero to each of the 144 gem keys (4 worlds, 12 levels, 3 gems). It also applies
 * the saved volume.
 */
using UnityEngine;
using Xunit;

public class StartTests : HostTest
{
	[Fact]
	public void SplashCountsTheOpeningWritesTheGemKeysAndLoadsTheMainMenu()
	{
		Start();
		Run("frames 130");

		Assert.Equal("MainMenu", Engine.LoadedScene);
		Assert.Equal(1, PlayerPrefs.GetInt("opencount"));
		Assert.Equal(60, Application.targetFrameRate);
		foreach (string world in new[] { "plains", "desert", "ice", "fire" })
			for (int level = 0; level < 12; level++)
				for (int gem = 0; gem < 3; gem++)
				{
					Assert.True(PlayerPrefs.HasKey(world + level + "_" + gem));
					Assert.Equal(0, PlayerPrefs.GetInt(world + level + "_" + gem));
				}
	}

	[Fact]
	public void SplashAppliesTheSavedVolume()
	{
		SavePrefs(() => PlayerPrefs.SetFloat("volume", 0.3f));
		Start();
		Assert.Equal(0.3f, AudioListener.volume);
	}
}
