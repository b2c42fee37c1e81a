/*
 * Plays the credits level from the settings menu and checks its premade pet, its sky, the coin and
 * item pickups, the diamonds it records, and what the retry button restores.
 */
using UnityEngine;
using Xunit;

public class CreditsTests : HostTest
{
	[Fact]
	public void TheCreditsLevelShowsItsPetsAndItsCoinsAndItemsScoreAndComeBack()
	{
		Pet pet = StartAtMainMenu();
		Run("click SettingsButton", "frames 40", "click credits0", "frames 40");
		Assert.Equal("credits0", Engine.LoadedScene);
		Assert.Equal("CreditsSky", RenderSettings.skybox.GetTexture("_FrontTex").name);
		// The premade pet comes up with its own name, voice, head sprite and body colour, and it
		// waits.
		CreditsPet buddy = Find<CreditsPet>("CreditsPetPremadeBuddy");
		Assert.Equal("Buddy", buddy.petName);
		Assert.Equal("Kitty", buddy.petNoiseProfile);
		Assert.Equal("Pug Atlas_Head", Bone(buddy, "Head").sprite.name);
		Assert.Equal(new Color(0.4f, 0.4f, 0.45f, 1f), Bone(buddy, "Body").color);
		Assert.Equal(Pet.CurrentState.Waiting, buddy.currentState);

		Coin coin = Find<Coin>("CreditCoin1");
		CreditItem item = Find<CreditItem>("CreditItem1");
		TextMesh name = coin.GetComponentInChildren<TextMesh>();
		// Thirty frames after the tap the score is 100, the coin is turning and its name text is
		// fading. By 350 the item's mesh is hidden, and 20 frames later the whole item is
		// inactive.
		Run("tap", "frames 30");
		Assert.Equal(100, pet.score);
		Assert.NotEqual(Vector3.zero, coin.transform.eulerAngles);
		Assert.True(name.color.a < 1f);
		Run("frames 25");
		Assert.Equal(350, pet.score);
		Assert.False(item.meshRenderer.enabled);
		Run("frames 20");
		Assert.False(item.gameObject.activeSelf);
		Run("frames 90");
		Assert.False(coin.gameObject.activeSelf);

		// Running the level out records 3 diamonds for the credits world. Retry must re-enable
		// every coin and item together with their colliders and the item's renderer, and reset the
		// score to 0.
		Run("frames 400");
		Assert.Equal(3, MenuPrefs.GetWorldDiamonds("credits"));
		Run("click RetryButton");
		Assert.True(coin.gameObject.activeSelf && coin.coinCollider.enabled && item.gameObject.activeSelf && item.creditCollider.enabled && item.meshRenderer.enabled);
		Assert.Equal(0, pet.score);
	}
}
