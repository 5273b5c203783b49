using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void SceneLoadsTheMainMenuWithLevelsAndStoreItems()
	{
		Scene.Start();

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
		var output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try { Scene.Press("Rate", "Like"); }
		finally { Console.SetOut(console); }
		Assert.Contains("Opening URL: https://play.google.com/store/apps/details?id=", output.ToString());
		Assert.Contains("Opening URL: fb://page/", output.ToString());

		Assert.True(Host.Run("press Quit"));
		Assert.True(Application.quitRequested);
	}
}
