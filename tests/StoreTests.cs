using UnityEngine;
using Xunit;

public class StoreTests
{
	static StoreController Store { get { return StoreController.singletonInstance; } }

	[Fact]
	public void CoinsEarnedBuyASkinThatIsOwnedAndEquippedAtTheNextStart()
	{
		Scene.Start();
		// Eleven presses must add up to 550 coins, since buying Ghost for 500 leaves 50.
		for (int i = 0; i < 11; i++) Scene.Press("FreeCoins");
		Scene.Press("Store", "Next");
		Assert.Contains("Store/ItemName: Ghost", Host.Screen());
		Assert.Contains("Store/ItemCost: 500", Host.Screen());
		// The preview sprite must not change while the store sits open.
		Sprite shown = Store.imageDisplay[1].sprite;
		Host.Wait(1);
		Assert.Same(shown, Store.imageDisplay[1].sprite);
		Scene.Press("Buy");

		Assert.Contains("Store/Money: 50", Host.Screen());
		Assert.Contains("Buy/Label: Use", Host.Screen());
		// Each item is saved as quantity*level under "pi" plus its index, and "ie" holds the
		// equipped index.
		Assert.Equal("1*0", PlayerPrefs.GetString("pi1"));
		Assert.Equal(1, PlayerPrefs.GetInt("ie"));

		// A restart that keeps prefs shows that coins, ownership and the equipped skin were saved.
		Scene.Start(keepPrefs: true);
		Host.Wait(1);
		Assert.Equal(50f, Inventory.singletonInstance.money);
		Assert.Equal(new[] { 0, 1 }, Inventory.singletonInstance.myInventoryItems.ConvertAll(i => i.myId));
		Assert.True(ItemGenerator.singletonInstance.items[1].isEquiped);
		Assert.Equal("ghost", Scene.Players.playerLeft.GetComponent<PlayerInfo>().mySprite.sprite.name);
		Scene.Press("Store");
		Assert.Contains("Store/ItemName: Ghost", Host.Screen());
	}

	[Fact]
	public void BuyEquipsAnOwnedSkinAndRefusesWithTooFewCoins()
	{
		Scene.Start();
		// These prefs are written after a plain start and loaded by a start that keeps them,
		// giving an owned and equipped Ghost and 1000 coins.
		PlayerPrefs.SetInt("ie", 1);
		PlayerPrefs.SetString("pi1", "1*0");
		PlayerPrefs.SetFloat("cv", 1000);
		Scene.Start(keepPrefs: true);
		// The store opens on the equipped Ghost, so Prev reaches item 0; buying an owned item
		// equips it without charge.
		Scene.Press("Store", "Prev", "Buy");
		Assert.Equal(0, PlayerPrefs.GetInt("ie"));
		Assert.Equal(1000f, Inventory.singletonInstance.money);

		Scene.Press("Next", "Next", "Buy");
		Assert.Contains("Store/ItemName: Robot", Host.Screen());
		Assert.Contains("Notification/Message: Not Enough", Host.Screen());
		Assert.Equal(0, ItemGenerator.singletonInstance.items[2].myQuantity);
		Assert.Equal(1000f, Inventory.singletonInstance.money);
		Host.Wait(121);
		Assert.DoesNotContain("Not Enough", Host.Screen());

		Scene.Press("Prev", "Buy");
		Assert.Equal(1, PlayerPrefs.GetInt("ie"));
		Assert.Equal(1000f, Inventory.singletonInstance.money);
	}

	[Fact]
	public void AnItemsQuantityAndLevelAreSavedAsOneStringAndReadBack()
	{
		Scene.Start();
		ItemInfo robot = ItemGenerator.singletonInstance.items[2];
		robot.myQuantity = 2;
		robot.myLevel = 3;
		ItemGenerator.singletonInstance.UpdateItem(robot);
		Assert.Equal("2*3", PlayerPrefs.GetString("pi2"));

		Scene.Start(keepPrefs: true);
		Assert.Equal((2, 3), (ItemGenerator.singletonInstance.items[2].myQuantity, ItemGenerator.singletonInstance.items[2].myLevel));
	}
}
