/*
 * Two xUnit tests drive the game through Scene and Host and then check the effect components'
 * state. The first test covers the canvas reference width, the music pitch range, the boundaries
 * shown only in a level, the scroll limit, a spawned piece's collider scale, a hit splash that
 * shows and then hides, the highlight scale, a particle alpha and a label's offset after money is
 * added. The second test checks that a paced level flashes the light, settles the lane pace back
 * to a set value and ends the camera shake.
 */
using UnityEngine;
using Xunit;

public class EffectsTests
{
	[Fact]
	public void SceneEffectsRunWhereTheSceneHoldsThem()
	{
		Scene.Start();
		Assert.Equal(849f, Object.FindObjectOfType<UnityEngine.UI.CanvasScaler>().referenceResolution.x, 2);
		Assert.InRange(SoundController.singletonInstance.inGameMusic.pitch, 0.9f, 1.1f);
		Assert.False(Object.FindObjectOfType<GameGUI>().boundaries.activeSelf);
		Scene.Press("Play", "Newbie");
		Assert.Equal(340f, Object.FindObjectOfType<ScrollConstraint>().maxRange.y, 2);

		Scene.Press("LEVEL 1");
		Assert.True(Object.FindObjectOfType<GameGUI>().boundaries.activeSelf);
		Spawner.singletonInstance.SpawnAnEnemy(Scene.Players.teamTypeRight, new Vector3(0.5f, 1, 1), new Vector3(1, 1.5f, 0));
		EnemyAi piece = GameScene1.pieces.Find(e => e.gameObject.activeSelf);
		Assert.Equal(1.8f, piece.colObject.transform.lossyScale.y, 3);
		Host.Wait(40);
		GameObject splash = Scene.Players.playerRight.GetComponent<PlayerInfo>().hitParticle;
		Assert.True(splash.activeSelf);
		Host.Wait(90);
		Assert.False(splash.activeSelf);
		Assert.Equal(0.5f, splash.transform.localPosition.y);
		Assert.Equal(0f, splash.transform.localPosition.x);
		Assert.Equal(1.1f, piece.highlighter.transform.localScale.x, 3);

		Assert.Equal(0.3f, Object.FindObjectOfType<copyColor>().myPart.startColor.a, 3);
		Inventory.singletonInstance.AddMoney(120);
		Host.Wait(1);
		Assert.Equal(-20f, Object.FindObjectOfType<SizeToText>().transform.localPosition.x);
	}

	[Fact]
	public void ALevelWithPaceAndFlashesChangesPaceShakesAndFlashes()
	{
		Scene.Start();
		PlayerPrefs.SetString("lsnewb", "100#100#0#0#0#0#0#0#0#0#");
		Scene.Start(keepPrefs: true);
		Scene.Play("Newbie", 3);
		// The light colour is read before waiting so that the later NotEqual shows the level
		// itself changed it within those 10 waits.
		Color light = JuiceEffects.singletonInstance.directionalLight.color;
		Host.Wait(10);
		Assert.NotEqual(light, JuiceEffects.singletonInstance.directionalLight.color);

		// The left pace is forced to 2, outside the expected set, so the later Contains shows that
		// the difficulty step brought it back to 0.5, 0.75 or 1.
		GameSettings.inGameSpeedModLeft = 2;
		Spawner.singletonInstance.IncreaseDifficulty();
		Host.Wait(600);
		Assert.Contains(GameSettings.inGameSpeedModLeft, new[] { 0.5f, 0.75f, 1f });
		Assert.Equal(1f, GameSettings.inGameSpeedMod);
		Assert.Equal(0f, JuiceEffects.singletonInstance.cam.position.x, 3);
		Assert.False(JuiceEffects.singletonInstance.isShaking);
	}
}
