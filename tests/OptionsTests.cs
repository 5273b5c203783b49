/*
 * Three xUnit tests go through the options menu with Scene.Press and read the results from
 * Host.Screen, PlayerPrefs and the static settings. They check that the sound switch and music
 * volume survive a restart with keepPrefs, that the 2D and 3D buttons change Camera.main and close
 * the menu, and that the difficulty presets and the step buttons set the custom game's numbers.
 */
using UnityEngine;
using Xunit;

public class OptionsTests
{
	[Fact]
	public void SoundAndMusicVolumeAreSavedAndComeBack()
	{
		Scene.Start();
		Scene.Press("Options");
		Assert.Contains("Sound/Label: SOUND: ON", Host.Screen());
		Scene.Press("Sound", "VolumeUp", "Close");
		Assert.False(MenuScript.singletonInstance.optionMenus.activeSelf);

		Scene.Start(keepPrefs: true);
		AudioSource music = SoundController.singletonInstance.inGameMusic;
		Assert.Equal(0.6f, music.volume, 3);
		Scene.Press("Options");
		Assert.Contains("Sound/Label: SOUND: OFF", Host.Screen());
		Scene.Press("VolumeDown", "VolumeDown");
		// After the restart the volume is 0.6, and two VolumeDown presses bring the stored value
		// under key m to 0.4.
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("m"), 3);

		float pitch = music.pitch;
		Scene.Play("Newbie");
		Assert.Equal("level1", music.clip.name);
		Assert.Equal(pitch, music.pitch);
	}

	[Fact]
	public void CamerasSwitchAndCloseTheOptions()
	{
		Scene.Start();
		Scene.Press("Options", "3D");
		Assert.Equal("Camera3D", Camera.main.name);
		Assert.Equal(JuiceEffects.singletonInstance.cam3D, JuiceEffects.singletonInstance.cam);
		Assert.False(MenuScript.singletonInstance.optionMenus.activeSelf);
		Scene.Press("Options", "2D");
		Assert.Equal("Camera2D", Camera.main.name);
	}

	[Fact]
	public void PresetsAndStepsSetTheCustomGame()
	{
		Scene.Start();
		Scene.Press("Options", "Easy");
		// Comparing tuples checks all of a preset's settings in one assertion and shows every
		// value when it fails.
		Assert.Equal((2, 0.7f, ScreenStyle.right, 1f, false), (GameSettings.numOfColors, GameSettings.speedMulti, GameSettings.screenStyle, Difficulty.enemySpawnSpeedGlobal, GameSettings.hasMixedColorSwitcher));
		Scene.Press("Hard");
		Assert.Equal((3, 1f, ScreenStyle.both), (GameSettings.numOfColors, GameSettings.speedMulti, GameSettings.screenStyle));
		Scene.Press("Insane");
		Assert.Equal((3, 1.2f, 1.3f, true), (GameSettings.numOfColors, GameSettings.speedMulti, Difficulty.enemySpawnSpeedGlobal, GameSettings.hasMixedColorSwitcher));
		Assert.Contains(Scene.Players.teamTypeLeft, new[] { TeamType.red, TeamType.cyan, TeamType.blue });
		Scene.Press("Mixed");
		Assert.False(GameSettings.hasMixedColorSwitcher);
		Scene.Press("Normal");
		Assert.Equal((2, 1f, ScreenStyle.both), (GameSettings.numOfColors, GameSettings.speedMulti, GameSettings.screenStyle));

		Scene.Play("Newbie");
		Scene.Die();
		Scene.Press("Options", "Faster", "Faster", "Slower", "MoreSpawn", "LessSpawn", "LessSpawn", "Restart");
		// Worked values from a starting 0.5: Faster, Faster, Slower gives a speed of 0.6, and
		// MoreSpawn, LessSpawn, LessSpawn gives a spawn of 0.45, so the expected move speed is 7 ×
		// 0.6 = 4.2 and the spawn speed is 0.75 / 0.45 ≈ 1.6667.
		float speed = 0.5f + 0.1f + 0.1f - 0.1f, spawn = 0.5f + 0.05f - 0.05f - 0.05f;
		Assert.Equal(7f * speed, Difficulty.enemyMoveSpeed, 4);
		Assert.Equal(0.75f / spawn, Difficulty.enemySpawnSpeed, 4);
	}
}
