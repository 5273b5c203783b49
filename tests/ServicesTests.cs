using System;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ServicesTests
{
	[Fact]
	public void AchievementsUnlockedSignedOutAreKeptAndPushedOnceSignedIn()
	{
		Scene.Start();
		Assert.True(PlayGameServices.isSignedIn());
		Scene.Press("SignIn");
		Assert.False(PlayGameServices.isSignedIn());
		Scene.Play("Newbie");
		Scene.ClearLevel();
		Assert.Equal("1/0/0/0/0/0/0/0/0/0", PlayerPrefs.GetString("pa"));
		Assert.Empty(PlayGameServices.achievements);
		Assert.Empty(PlayGameServices.leaderboards);

		Scene.Start(keepPrefs: true);
		Assert.True(PlayGameServiceController.singletonInstance.hasBeenUnlocked[0]);
		Scene.Press("Play", "Newbie");
		Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_0" }, PlayGameServices.achievements);

		Scene.Press("LEVEL 2");
		Highscores.singletonInstance.score = 40;
		Scene.Die();
		Assert.Equal(40, PlayGameServices.leaderboards["YOUR_LEADERBOARD_ID_1"]);
		Scene.Press("Menu", "SubmitScores");
		Assert.Equal(10, PlayGameServices.leaderboards.Count);
		Assert.Equal(0, PlayGameServices.leaderboards["YOUR_LEADERBOARD_ID_0"]);
	}

	[Fact]
	public void LeaderboardsAndAchievementsShowWhatTheServiceHolds()
	{
		Scene.Start();
		PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_0", 120, "");
		PlayGameServices.signOut();
		string output = Scene.Printed(() =>
		{
			Scene.Press("Leaderboards", "Achievements", "Play", "Newbie", "LEVEL 1");
			Scene.Die();
			Scene.Press("LevelLeaderboard");
		});
		Assert.Contains("Leaderboards: YOUR_LEADERBOARD_ID_0=120", output);
		Assert.Contains("Achievements:", output);
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID_0: 120", output);
	}

	[Fact]
	public void AchievementsFollowTheirThresholds()
	{
		Scene.Start();
		Scene.Play("Newbie");
		bool[] unlocked = PlayGameServiceController.singletonInstance.hasBeenUnlocked;
		Highscores.singletonInstance.score = 200;
		LevelSelectionController.level = 8;
		LevelSelectionController.singletonInstance.UnlockLevel();
		Assert.Equal(new[] { true, true, true, false }, unlocked[..4]);
		Assert.True(unlocked[9]);

		EnemyAi coin = GameScene1.pieces.Find(e => e.aiType == AiType.currency);
		AchievementRequirements.coinThisRound = 48;
		AchievementRequirements.coinWasMissed = true;
		coin.TriggerEnter(Scene.Players.playerRight.gameObject);
		Assert.False(unlocked[4]);
		AchievementRequirements.coinWasMissed = false;
		coin.TriggerEnter(Scene.Players.playerRight.gameObject);
		Assert.True(unlocked[4]);
		Assert.False(unlocked[5]);
		Assert.Equal(2f, Inventory.singletonInstance.money);

		AchievementRequirements.pieceThisRound = 24;
		Scene.Drop(Scene.Players.teamTypeRight);
		Assert.Equal(25, AchievementRequirements.pieceThisRound);
		Assert.True(unlocked[6]);
		EnemyAi caught = GameScene1.pieces.Find(e => e.gameObject.activeSelf && e.transform.localScale.y == 0);
		Host.Wait(240);
		Assert.False(caught.gameObject.activeSelf);
		Assert.False(AchievementRequirements.pieceWasMissed);
	}

	[Fact]
	public void TheAchievementStringRoundTrips()
	{
		Scene.Start();
		PlayGameServiceController games = PlayGameServiceController.singletonInstance;
		games.hasBeenUnlocked[3] = games.hasBeenUnlocked[9] = true;
		games.SaveAllAchievements();
		Assert.Equal("0/0/0/1/0/0/0/0/0/1", PlayerPrefs.GetString("pa"));

		Scene.Start(keepPrefs: true);
		Assert.Equal(new[] { false, false, false, true, false, false, false, false, false, true }, PlayGameServiceController.singletonInstance.hasBeenUnlocked);
		PlayerPrefs.SetString("pa", "");
		PlayGameServiceController.singletonInstance.LoadAchievementsData();
		Assert.True(PlayGameServiceController.singletonInstance.hasBeenUnlocked[9]);
	}

	[Fact]
	public void EveryThirdDeathShowsAnAdAndARewardedVideoPays()
	{
		Scene.Start();
		Scene.Press("FreeCoins");
		Assert.Equal(50f, PlayerPrefs.GetFloat("cv"));

		Action death = () => { Scene.Die(); Scene.Press("Restart"); };
		Assert.DoesNotContain(" ad", Scene.Printed(() => { Scene.Play("Newbie"); death(); death(); }));
		Assert.Matches("Interstitial ad shows|Video ad: Finished", Scene.Printed(death));
		Assert.Equal(0, GameSettings.deathCount);
		Assert.Equal(3, PlayerPrefs.GetInt("deathcount"));
		Assert.Equal(50f, Inventory.singletonInstance.money);
	}

	[Fact]
	public void OnlyAFinishedRewardedVideoPays()
	{
		Scene.Start();
		AdController ads = AdController.singletonInstance;
		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
		{
			Advertisement.nextResult = result;
			ads.ShowUnityVideoAd(true);
		}
		ads.ShowUnityVideoAd(false);
		Assert.Equal(0f, Inventory.singletonInstance.money);
		ads.ShowUnityVideoAd(true);
		Assert.Equal(50f, Inventory.singletonInstance.money);
	}
}
