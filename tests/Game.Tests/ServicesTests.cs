/*
 * Drives the game's online-service hooks through the shared HostTest harness: leaderboard login
 * and score posting, level video recording and sharing, pet photo sharing, social links and the
 * rate prompt, and the expansion-file loader. Each test starts from a fresh scene with
 * StartAtMainMenu, StartLevel or Scenes.NewWorld and feeds input through Run. Most outcomes are
 * checked by searching the shared log list for the lines the services write.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServicesTests : HostTest
{
	[Fact]
	public void TheLeaderboardAsksForTheLoginThenPostsAndShowsTheTotal()
	{
		// The saved 700 plus the 100 set below for plains level 2 gives the 800 total posted after
		// login, and the later ice score of 200 raises it to 1000.
		SavePrefs(() => PlayerPrefs.SetInt("plains_1_score", 700));
		StartAtMainMenu();
		Run("click HighScoresButton");
		Assert.True(GameObject.Find("AndroidLoginPopup") != null);
		Assert.False(HighScore.Singleton.IsLoggedIn());
		HighScore.Singleton.SetLevelHighScore("plains", 2, 100);
		// A score set before login must not be submitted.
		Assert.DoesNotContain(log, l => l.Contains("submitted"));

		Run("click AndroidLoginButton", "click HighScoresButton");
		Assert.True(HighScore.Singleton.IsLoggedIn());
		Assert.Contains("Google Play: submitted 800 to leaderboard leaderboard_total_score", log);
		Assert.Contains("Google Play: leaderboard leaderboard_total_score: best 800", log);

		HighScore.Singleton.SetLevelHighScore("ice", 3, 200);
		Assert.Contains("Google Play: submitted 1000 to leaderboard leaderboard_total_score", log);
		HighScore.Singleton.PostAchievement("first_win");
		Assert.Contains("Successfully reported progress", log);
	}

	[Fact]
	public void LevelsRecordVideoAndShareItWithTheScoreAndTime()
	{
		Pet pet = StartLevel("plains", 0);
		Assert.True(Everyplay.IsRecording());
		Assert.True(GameObject.Find("EveryplayShow") != null);
		Run("tap", "frames 420");
		Assert.False(Everyplay.IsRecording());
		Assert.True(GameObject.Find("EveryplayButton") != null);

		Run("click ShareVideoButton");
		// Taking the newest sharing line makes the checks read the share that was just triggered.
		string shared = log.Last(l => l.StartsWith("Everyplay: sharing"));
		Assert.Contains("score=" + PlayerPrefs.GetInt("plains_0_score"), shared);
		Assert.Contains("time=", shared);

		// Retry restarts recording, and each of the share, show and exit paths below must stop a
		// running recording, so recording is started again before each one.
		Run("click RetryButton");
		Assert.True(Everyplay.IsRecording());
		Run("click ShareEveryplayButton");
		Assert.False(Everyplay.IsRecording());
		Run("call EveryplayShow StartRecording", "click ShowEveryplayButton");
		Assert.False(Everyplay.IsRecording());
		Assert.Contains("Everyplay: showing recorded videos", log);
		Run("call EveryplayShow StartRecording");
		Find<LevelManager>("LevelManager").ExitToLevels();
		Assert.False(Everyplay.IsRecording());
	}

	[Fact]
	public void ThePetPhotoIsFramedReadSharedAndItsPopupCloses()
	{
		StartAtMainMenu();
		Assert.Equal("Menu_Button_Share_Android", Find<UISprite>("ShareButton").spriteName);
		PetShare share = Find<PetShare>("PhotoCamera");
		// SharePet sets up the frame, the upper-case name and the semi-transparent clouds before
		// the capture. One frame later the 640-wide texture is shown, the frame is hidden again,
		// and the share sheet line ends with the image size.
		share.SharePet();
		Assert.Equal("RUSTY", share.photoLabel.text);
		Assert.True(share.frame.activeSelf);
		Assert.All(share.clouds, c => Assert.InRange(c.color.a, 0.1f, 0.7f));
		Run("frames 1");
		Assert.True(share.uiTexture.enabled);
		Assert.Equal(640, share.uiTexture.mainTexture.width);
		Assert.False(share.frame.activeSelf);
		Assert.Contains(log, l => l.StartsWith("Share sheet: Share a Sky Pet! | Check out my Sky Pet Rusty!") && l.EndsWith("image 640x960"));

		// Closing tweens the popup away and turns the UI camera back on, and the popup object is
		// gone after 40 frames.
		Run("click ClosePopupButton");
		Assert.True(Find<TweenPosition>("SharePopup").enabled);
		Assert.True(Find<UICamera>("UICamera").enabled);
		Run("frames 40");
		Assert.Null(GameObject.Find("SharePopup"));
	}

	[Fact]
	public void SocialLinksFallBackToTheWebAndTheRatePromptFollowsItsRules()
	{
		StartAtMainMenu();
		SocialMedia social = Find<SocialMedia>("SocialMedia");
		// With no pause after the app link opens, the 70 frames let the follow fall back to the
		// web address.
		Run("click FollowGameButton", "frames 70");
		Assert.Contains("OpenURL: twitter:///user?screen_name=game_account", log);
		Assert.Contains("OpenURL: http://www.twitter.com/game_account", log);
		// Clearing the log limits the next assertions to the second follow.
		log.Clear();
		social.FollowQuavivo();
		// A pause right after the app link opens stops the web fallback from being logged.
		social.SendMessage("OnApplicationPause", true);
		Run("frames 70");
		Assert.Contains("OpenURL: twitter:///user?screen_name=dev_account_one", log);
		Assert.DoesNotContain(log, l => l.Contains("www.twitter.com"));
		Run("click WebsiteButton");
		Assert.Contains("OpenURL: http://www.game-studio.example/skypets", log);

		RateMenu rate = Find<RateMenu>("RateMenu");
		GameObject container = rate.menuContainer;
		// OpenMenu may show the prompt on only some calls, so this calls it up to 300 times and
		// reports whether any call activated the container.
		System.Func<bool> shows = () => { for (int i = 0; i < 300; i++) { rate.OpenMenu(); if (container.activeSelf) return true; } return false; };
		Assert.False(shows());
		// Before opencount is set to 4, the prompt never appears in 300 tries; with it set, the
		// prompt can appear.
		PlayerPrefs.SetInt("opencount", 4);
		Assert.True(shows());
		Assert.Contains(rate.label.text, rate.ratingMessages);
		Run("click RateButton");
		Assert.Contains("OpenURL: market://details?id=com.example.pets", log);
		// After rating, the container is hidden and retried to show that the prompt stays away.
		container.SetActive(false);
		Assert.False(shows());
		// Even with rating reset to 0, NeverAgain keeps the prompt hidden.
		PlayerPrefs.SetInt("rating", 0);
		rate.NeverAgain();
		Assert.False(shows());
	}

	[Fact]
	public void TheExpansionLoaderLoadsThePresentFileOrFetchesAndWaitsForIt()
	{
		// Runs once with the expansion file already on disk and once without it.
		foreach (bool present in new[] { true, false })
		{
			// Each pass builds a new world, so the log handler is attached again.
			Scenes.NewWorld();
			Engine.Logged += (m, t) => log.Add(m);
			string folder = GooglePlayDownloader.GetExpansionFilePath();
			// Emptying the folder stops the file written in the first pass from leaking into the
			// second.
			foreach (string f in Directory.GetFiles(folder)) File.Delete(f);
			string obb = Path.Combine(folder, "main.1.com.example.pets.obb");
			if (present) File.WriteAllText(obb, "expansion");
			Engine.Build(() =>
			{
				GameObject go = new GameObject("Downloader");
				go.AddComponent<DownloadObbExample>().label = go.AddComponent<UILabel>();
			});
			Engine.RunFrames(40);
			if (!present)
			{
				// Without the file, the loader logs that it is fetching and stays without a scene.
				// Once the file appears, it loads MainMenu within the next 40 frames.
				Assert.Contains("FETCH OBB", log);
				Assert.Equal("", Engine.LoadedScene);
				File.WriteAllText(obb, "expansion");
				Engine.RunFrames(40);
			}
			Assert.Equal("MainMenu", Engine.LoadedScene);
		}
	}
}
