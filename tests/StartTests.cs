using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void SceneLoadsTheMainMenuWithLevelsAndStoreItems()
	{
		Scene.Start();

		// A fresh start opens on the main menu, with exactly one item already owned.
		Assert.StartsWith("[MainMenu]", Host.Screen());
		Assert.Equal(10, LevelSelectionController.singletonInstance.listButtonLevel.Count);
		Assert.Equal(new[] { 100f, 500f, 1500f, 5000f }, ItemGenerator.singletonInstance.items.ConvertAll(i => i.myCost));
		Assert.Equal(4, StoreController.singletonInstance.buttons.Count);
		Assert.Single(Inventory.singletonInstance.myInventoryItems);
	}

	[Fact]
	public void RateAndLikeOpenTheirPagesAndQuitEnds()
	{
		Scene.Start();
		string output = Scene.Printed(() => Scene.Press("Rate", "Like"));
		// Only the URL prefixes are checked, so the ids after them can change freely.
		Assert.Contains("Opening URL: https://play.google.com/store/apps/details?id=", output);
		Assert.Contains("Opening URL: fb://page/", output);

		Assert.True(Host.Run("press Quit"));
		Assert.True(Application.quitRequested);
	}
}
