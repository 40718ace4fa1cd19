using Xunit;

public class BagTest
{
	/// <summary>
	/// Adds the item looked up by id straight through ItemManager, so a test fills its bag in one
	/// call before the panel is opened.
	/// </summary>
	static void Add (string id, int num)
	{
		ItemManager.Instance().AddItemToBag(Database.Instance().GetItemData(id).item, num);
	}

	// The bag's action buttons on the screen after tapping the slot.
	static string Buttons (Play play, int slot)
	{
		play.Do("tap BagPanel/board/slot" + slot);
		string screen = play.Screen(), shown = "";
		// The newline after the name matches only the button's own screen line, not a longer path
		// that starts with it. Names join in this fixed order, so one visible button gives just
		// its name and none gives an empty string.
		foreach (string b in new[] { "redeemBtn", "sellBtn", "switchBtn" })
			if (screen.Contains("BagPanel/board/" + b + "\n"))
				shown += b;
		return shown;
	}

	[Fact]
	public void RedeemToyUnlocksCatThenSpareToysSell ()
	{
		Play play = new Play().ToHub();
		// Twelve toys against the ten the description asks for, so it counts 0 missing and only
		// redeem is offered.
		Add("ITEM_300", 12);
		play.Do("tap ReadyMenu/bagBtn", "wait 1", "tap BagPanel/backBtn", "wait 1");
		Assert.Contains("ReadyMenu/bagBtnFlag", play.Screen());
		Assert.Contains("ReadyMenu/bagBtnNew", play.Screen());
		play.Do("tap ReadyMenu/bagBtn", "wait 1");
		Assert.Contains("BagPanel/board/slot0: 浮游炮猫娃娃 x12", play.Screen());
		Assert.Contains("BagPanel/board/slot0/newFlag", play.Screen());
		Assert.Equal("redeemBtn", Buttons(play, 0));
		Assert.Contains("itemDesc: 集齐10个可以解锁猫咪。(还差0个)", play.Screen());
		// Tapping the slot inside Buttons has cleared its new mark.
		Assert.DoesNotContain("slot0/newFlag", play.Screen());

		play.Do("tap BagPanel/board/redeemBtn", "wait 1");
		Assert.Contains("MessageBox/textTitle: 解锁猫咪", play.Screen());
		Assert.Contains("'浮游炮猫'", play.Screen());
		// Redeeming sets the cat's weapon to Bought, and the toys left over make the slot offer
		// selling.
		Assert.Equal(ItemState.Bought, WeaponManager.Instance().GetState(WeaponType.Funnel));
		Assert.Contains("BagPanel/board/sellBtn\n", play.Screen());

		int fish = Database.Instance().player.GetFish();
		play.Do("tap MessageBox/okBtn", "wait 1", "tap BagPanel/board/sellBtn", "wait 1");
		// Selling what remained pays 10 fish in this setup.
		Assert.Equal(fish + 10, Database.Instance().player.GetFish());
		Assert.Contains("MessageBox/textTitle: 获得物品", play.Screen());
		play.Do("tap MessageBox/okBtn", "wait 1", "tap BagPanel/backBtn", "wait 1");
		// With the bag emptied, the ready menu's flag is gone.
		Assert.DoesNotContain("ReadyMenu/bagBtnFlag", play.Screen());

		// A new Play over the same data directory reloads the save: the cat stays bought and the
		// bag was stored empty.
		new Play(play.dataDir).ToHub();
		Assert.Equal(ItemState.Bought, WeaponManager.Instance().GetState(WeaponType.Funnel));
		Assert.Empty(Database.Instance().player.itemsData);
	}

	[Fact]
	public void ButtonsFollowItemAndState ()
	{
		Play play = new Play().ToHub();
		Database db = Database.Instance();
		Add("ITEM_301", 7);
		Add("ITEM_200", 1);
		Add("ITEM_204", 1);
		play.Do("tap ReadyMenu/bagBtn", "wait 1");

		// Seven of ten toys gives no button and 3 still missing.
		Assert.Equal("", Buttons(play, 0));
		Assert.Contains("(还差3个)", play.Screen());
		// The blueprint offers switch while its ship is at level 0. The next item and the empty
		// slot 5 offer none, and slot 5 shows a blank name and its frame.
		Assert.Equal("switchBtn", Buttons(play, 1));
		Assert.Equal("", Buttons(play, 2));
		Assert.Equal("", Buttons(play, 5));
		Assert.Contains("BagPanel/board/itemName: \n", play.Screen());
		Assert.Contains("BagPanel/board/slot5/frame", play.Screen());

		// Buttons taps the slot again, so the raised ship level is shown: at level 5 the blueprint
		// sells instead.
		db.GetShipByID(100000).level = 5;
		Assert.Equal("sellBtn", Buttons(play, 1));

		db.GetShipByID(100000).level = 0;
		// Back at level 0, switch closes the bag and opens the ship upgrade menu with the
		// blueprint count.
		play.Do("tap BagPanel/board/slot1", "tap BagPanel/board/switchBtn", "wait 1");
		Assert.DoesNotContain("BagPanel/board", play.Screen());
		Assert.Contains("ShipUpgradeMenu/textCoins: 小猫船图纸 x1", play.Screen());
		play.Do("back", "wait 1");
		Assert.DoesNotContain("ReadyMenu/bagBtnNew", play.Screen());
		Assert.DoesNotContain("ReadyMenu/bagBtnFlag", play.Screen());
		// The new marks stay cleared after a reload.
		Assert.DoesNotContain("ReadyMenu/bagBtnNew", new Play(play.dataDir).ToHub().Screen());
	}

	[Fact]
	public void SellPrices ()
	{
		Play play = new Play().ToHub();
		Database db = Database.Instance();
		// Both ships are bought at level 5, the level at which the blueprint above turned
		// sellable.
		foreach (int id in new[] { 100000, 100004 })
		{
			db.GetShipByID(id).itemState = ItemState.Bought;
			db.GetShipByID(id).level = 5;
		}
		Add("ITEM_204", 3);
		Add("ITEM_200", 2);
		play.Do("tap ReadyMenu/bagBtn", "wait 1");
		int fish = db.player.GetFish(), coins = db.player.GetCoins();

		// Slot 0 holds ITEM_204, which was added first. Its three sell for 54 fish and no coins
		// once the message box is confirmed.
		play.Do("tap BagPanel/board/slot0", "tap BagPanel/board/sellBtn", "tap MessageBox/okBtn", "wait 1");
		Assert.Equal(fish + 54, db.player.GetFish());
		Assert.Equal(coins, db.player.GetCoins());
		// The sold entry leaves the bag; the blueprint left moves up to slot 0.
		Assert.Contains("BagPanel/board/slot0: 小猫船图纸 x2", play.Screen());
		// The two blueprints sell for 2000 coins with no confirmation tapped, leaving none in the
		// bag.
		play.Do("tap BagPanel/board/slot0", "tap BagPanel/board/sellBtn", "wait 1");
		Assert.Equal(coins + 2000, db.player.GetCoins());
		Assert.Equal(0, ItemManager.Instance().GetItemNumInBag(db.GetItemData("ITEM_200").item));
	}
}
