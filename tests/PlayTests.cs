/*
 * xUnit tests play rounds end to end through Scene and Host. Choosing a mode fills the level list
 * from the saved scores and locks, and starting a level sets its screen style, multipliers and
 * music and then brings in pieces. Catching a piece of the player's own colour scores, and
 * Scene.Die ends the round with a game-over or cleared screen and saves a better score. Restart,
 * Levels, Menu and Next reload the scene at the chosen screen. LaneTests adds colour switches,
 * coins and touch movement.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
	/// <summary>
	/// Takes a level number from 1, so Level(1) reads index 0 of listButtonLevel.
	/// </summary>
	static ButtonInfo Level(int n) { return LevelSelectionController.singletonInstance.listButtonLevel[n - 1].GetComponent<ButtonInfo>(); }

	[Fact]
	public void ChoosingAModeListsItsLevelsWithSavedScoresAndLocks()
	{
		Scene.Start();
		// The saved string holds one '#'-separated value per level: 100 for level 1 and 42.5 for
		// level 2, which the list shows as 100.00% and 42.50%, while level 3 shows as locked.
		PlayerPrefs.SetString("lsnorm", "100#42.5#0#0#0#0#0#0#0#0#");
		Highscores.singletonInstance.AddToList();
		Scene.Press("Play", "Normal");

		Assert.Contains("[LevelList]", Host.Screen());
		Assert.Equal("100.00%", Level(1).textPercent.text);
		Assert.Equal("Level 2", Level(2).text.text);
		Assert.Equal("42.50%", Level(2).textPercent.text);
		Assert.Equal("Level 3 (Locked)", Level(3).text.text);
		Assert.False(MenuScript.singletonInstance.displayLeaderboardButton.activeSelf);

		Scene.Press("Menu");
		Scene.Press("Play", "Lunatic");
		Assert.Equal("Level 2 (Locked)", Level(2).text.text);
		Assert.True(MenuScript.singletonInstance.displayLeaderboardButton.activeInHierarchy);
	}

	[Fact]
	public void StartingALevelSetsItsRulesAndStartsTheSpawner()
	{
		Scene.Start();
		Scene.Press("Play", "Newbie", "LEVEL 2");
		Assert.Contains("[LevelList]", Host.Screen());

		Scene.Press("LEVEL 1");
		Assert.StartsWith("[Game]", Host.Screen());
		Assert.Equal(ScreenStyle.right, GameSettings.screenStyle);
		Assert.Equal(3f, GameSettings.scoreMulti);
		Assert.Equal(0.5f, GameSettings.speedMulti);
		Assert.Equal("level1", SoundController.singletonInstance.inGameMusic.clip.name);
		PlayerController p = Scene.Players;
		Assert.Equal(p.playerRight.GetComponent<Renderer>().material.color, p.playerRight.GetComponent<PlayerInfo>().mySprite.color);

		// After the wait an active piece is expected on the right (x > 0), which fits the
		// right-only screen style asserted above for level 1.
		Host.Wait(121);
		EnemyAi piece = GameScene1.pieces.Find(e => e.gameObject.activeSelf);
		Assert.True(piece.transform.position.x > 0);
		Assert.Equal(AiType.enemy, piece.aiType);
	}

	[Fact]
	public void APieceOfTheLanesColourIsCaughtForScoreAndKeysMoveThePlayers()
	{
		Scene.Start();
		Scene.Play("Newbie");
		Scene.Drop(Scene.Players.teamTypeRight);

		Assert.InRange(Highscores.singletonInstance.score, 2.5f, 3f);
		Assert.Contains("Game/Score: 2.95 %", Host.Screen());

		Host.Run("key RightArrow 20");
		Assert.Equal(2f, Scene.Players.playerRight.position.x, 2);
		// Sixty more frames move the right player only from 2 to 2.5, and the left player under A
		// ends at the mirrored -2.5.
		Host.Run("key RightArrow 60");
		Assert.Equal(2.5f, Scene.Players.playerRight.position.x, 2);
		Host.Run("key A 60");
		Assert.Equal(-2.5f, Scene.Players.playerLeft.position.x, 2);
	}

	[Fact]
	public void APieceOfAnotherColourEndsTheRoundAndABetterScoreIsSaved()
	{
		Scene.Start();
		Scene.Play("Newbie");
		Scene.Drop(Scene.Players.teamTypeRight);
		Scene.Die();

		string screen = Host.Screen();
		Assert.Contains("Death/GameOver: GAME OVER", screen);
		Assert.False(MenuScript.singletonInstance.buttonNext.activeSelf);
		Assert.StartsWith("2.95", PlayerPrefs.GetString("lsnewb"));
		Assert.Equal(1, GameSettings.deathCount);
	}

	[Fact]
	public void ScoringAHundredClearsTheLevelAndUnlocksTheNext()
	{
		Scene.Start();
		Scene.Play("Newbie");
		// Starting from 98, the caught piece's 2.95 takes the score past 100 and clears the level,
		// which is why the list later reads 100.95% for level 1.
		Highscores.singletonInstance.score = 98;
		Scene.Drop(Scene.Players.teamTypeRight);
		Assert.Equal("LEVEL 2 UNLOCKED!!", MenuScript.singletonInstance.textLevelUnlockedInGame.text);
		Scene.Die();

		string screen = Host.Screen();
		Assert.Contains("Death/GameOver: CLEARED!", screen);
		Assert.Contains("Death/LevelUnlocked: LEVEL 2 UNLOCKED!!", screen);
		Assert.Contains("Next/Label", screen);

		Scene.Press("Levels");
		Assert.Equal("Level 2", Level(2).text.text);
		Assert.Equal("100.95%", Level(1).textPercent.text);
	}

	[Fact]
	public void RestartLevelsMenuAndNextReloadTheSceneAtTheChosenScreen()
	{
		Scene.Start();
		Scene.Play("Newbie");
		Scene.ClearLevel();
		MenuScript dying = MenuScript.singletonInstance;

		Scene.Press("Restart");
		// Restart reloads the scene, so the MenuScript kept from before is destroyed and converts
		// to false through Object's bool operator.
		Assert.False(dying);
		Assert.StartsWith("[Game]", Host.Screen());
		Assert.Equal(0f, Highscores.singletonInstance.score);
		Host.Wait(121);
		Assert.Contains(GameScene1.pieces, e => e.gameObject.activeSelf);

		Scene.Die();
		Scene.Press("Levels");
		Assert.StartsWith("[LevelList]", Host.Screen());
		Scene.Press("LEVEL 1");
		Scene.Die();
		Scene.Press("Menu");
		Assert.StartsWith("[MainMenu]", Host.Screen());

		Scene.Press("Play", "Newbie", "LEVEL 1");
		Scene.ClearLevel();
		Scene.Press("Next");
		Assert.StartsWith("[Game]", Host.Screen());
		// Next, pressed after clearing LEVEL 1, leaves LevelSelectionController.level at 1 with
		// level2 music, so that field counts levels from 0.
		Assert.Equal(1, LevelSelectionController.level);
		Assert.Equal(ScreenStyle.both, GameSettings.screenStyle);
		Assert.Equal("level2", SoundController.singletonInstance.inGameMusic.clip.name);
	}
}

public class LaneTests
{
	[Fact]
	public void ASwitchRecoloursItsLaneACoinPaysAndATouchMovesThePlayerOnItsHalf()
	{
		Scene.Start();
		Scene.Play("Newbie");
		Spawner.singletonInstance.IncreaseDifficulty();
		// The switch is kept in a variable before the waits, since the asserts check that it went
		// inactive, and a search on activeSelf made afterwards would miss it.
		EnemyAi rightSwitch = GameScene1.pieces.Find(e => e.aiType == AiType.colorSwitch && e.gameObject.activeSelf && e.transform.position.x > 0);
		Host.Run("key RightArrow 22");
		Host.Wait(540);

		Assert.False(rightSwitch.gameObject.activeSelf);
		Assert.Equal(rightSwitch.teamType, Scene.Players.teamTypeRight);
		Assert.Equal(1f, Inventory.singletonInstance.money);
		Assert.Contains("Game/Coins: 1", Host.Screen());
		Assert.False(Spawner.singletonInstance.cannotSpawnLeft || Spawner.singletonInstance.cannotSpawnRight);
		Assert.Contains(GameScene1.pieces, e => e.aiType == AiType.enemy && e.gameObject.activeSelf);

		// Screen.width is 600, so x 100 lies in the left half and x 300 is the middle column. The
		// left player stays at -2.5 through the second touch, while the right player moves to 2.1.
		Host.Run("touch 100 500 3");
		Assert.Equal(-2.5f, Scene.Players.playerLeft.position.x, 2);
		Host.Run("touch 300 500 3");
		Assert.Equal(-2.5f, Scene.Players.playerLeft.position.x, 2);
		Assert.Equal(2.1f, Scene.Players.playerRight.position.x, 2);
	}
}
