/*
 * Calls MenuPrefs directly against PlayerPrefs in a fresh world, without starting the game.
 */
using UnityEngine;
using Xunit;

public class MenuPrefsTests : HostTest
{
	[Fact]
	public void RulesThatTheLevelJobsRestOn()
	{
		Scenes.NewWorld();

		// Diamonds only add up: the second call's false values don't clear the first call's trues.
		MenuPrefs.SetDiamonds("plains", 2, true, false, true);
		MenuPrefs.SetDiamonds("plains", 2, false, true, false);
		Assert.Equal(new[] { true, true, true }, MenuPrefs.GetLevelDiamonds("plains", 2));

		// Levels 0 to 11 are accepted; 12 and -1 leave no key.
		MenuPrefs.SetLevelUnlock("plains", 12);
		MenuPrefs.SetLevelUnlock("plains", -1);
		Assert.False(PlayerPrefs.HasKey("plains_12_unlocked"));
		Assert.False(PlayerPrefs.HasKey("plains_-1_unlocked"));
		MenuPrefs.SetLevelUnlock("plains", 11);
		Assert.True(MenuPrefs.GetLevelsUnlock("plains")[11]);

		Assert.False(MenuPrefs.GetWorldUnlock("ice"));
		Assert.Equal(0, PlayerPrefs.GetInt("ice_unlocked", -1));

		MenuPrefs.AddCoins(5);
		MenuPrefs.AddCoins(-3);
		Assert.Equal(5, PlayerPrefs.GetInt("CoinCount"));
	}
}
