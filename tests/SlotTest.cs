/*
 * Drives the slot machine menu with scripted taps and waits on a Play session. It then checks the
 * screen text and the player's coins, fish, bag, ships and daily missions, read from the game's
 * singletons. The free-spin test builds its hub by hand so it can store the last spin time before
 * the menu opens.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class SlotTest
{
	/// <summary>
	/// Read through the Database singleton on each access, so it always follows whatever Play last
	/// loaded.
	/// </summary>
	static Player player { get { return Database.Instance().player; } }

	// The hub with the slot machine unlocked (as turning the tutorials off leaves it), then its menu.
	static Play ToSlot ()
	{
		Play play = new Play().ToHub();
		Database.Instance().tutorials[2] = 0;
		play.Do("tap ReadyMenu/simpleCatSlotBtn", "wait 2");
		return play;
	}

	[Fact]
	public void NormalSpinTakesCoinsAndGrantsReward ()
	{
		Play play = ToSlot();
		play.Do("tap CatSlotMenu/normalSlotBtn");
		Assert.Contains("MessageBox/textDescription: Spin the cat slot for 3000 coins?", play.Screen());
		play.Do("tap MessageBox/yesBtn", "back", "wait 3");
		Assert.Contains("CatSlotMenu/normalSlotBtn", play.Screen());
		Assert.Contains("SlotPanel/textTitle: New item!", play.Screen());
		// Starting from 5000, the 3000-coin spin leaves 2000.
		Assert.Equal(2000, player.GetCoins());
		Assert.Equal(1, ItemManager.Instance().GetItemNumInBag(Database.Instance().GetItemData("ITEM_302").item));
		Assert.Equal(1, DailyMissionManager.Instance().missionList[0].progress);
		play.Do("back", "back", "wait 2");
		Assert.DoesNotContain("SlotPanel/", play.Screen());
		Assert.Contains("CatsMenu/slotBtn", play.Screen());
	}

	[Fact]
	public void FreeSpinOnlyAfter22Hours ()
	{
		// Minutes since a fixed epoch, the unit the test writes to "SignT" and compares against at
		// the end.
		double now = (DateTime.UtcNow - new DateTime(2014, 11, 1)).TotalMinutes;
		Play play = new Play().ToHub();
		Database.Instance().tutorials[2] = 0;
		// Last free spin 21 h 55 min ago (1320 - 5 minutes), five minutes short of the 22-hour
		// wait, so the spin must still ask for coins.
		PlayerPrefs.SetString("SignT", (now - 60 * 22 + 5).ToString(CultureInfo.InvariantCulture));
		play.Do("tap ReadyMenu/simpleCatSlotBtn", "wait 2", "tap CatSlotMenu/normalSlotBtn");
		Assert.DoesNotContain("normalFreeText", play.Screen());
		Assert.Contains("3000 coins?", play.Screen());

		// Now 22 h 05 min ago; the menu is closed and reopened so it reads the new value and
		// offers the free spin.
		PlayerPrefs.SetString("SignT", (now - 60 * 22 - 5).ToString(CultureInfo.InvariantCulture));
		play.Do("tap MessageBox/noBtn", "back", "wait 2", "tap CatsMenu/slotBtn", "wait 2");
		Assert.Contains("CatSlotMenu/normalFreeText: FREE", play.Screen());
		play.Do("tap CatSlotMenu/normalSlotBtn", "wait 3");
		Assert.Contains("SlotPanel/textTitle", play.Screen());
		Assert.DoesNotContain("MessageBox/textDescription", play.Screen());
		Assert.DoesNotContain("normalFreeText", play.Screen());
		// Coins stay at 5000 and "SignT" is moved up to the current time.
		Assert.Equal(5000, player.GetCoins());
		Assert.True(float.Parse(PlayerPrefs.GetString("SignT"), CultureInfo.InvariantCulture) > now - 1);
	}

	[Fact]
	public void PricesTakenOnlyWhenEnough ()
	{
		Play play = ToSlot();
		// Leaves 2999, one coin under the 3000 price, so the spin is refused and nothing is taken.
		Database.Instance().AddCoins(-2001);
		play.Do("tap CatSlotMenu/normalSlotBtn", "tap MessageBox/yesBtn", "wait 3");
		Assert.Contains("Not enough coins", play.Screen());
		Assert.DoesNotContain("SlotPanel/", play.Screen());
		Assert.Equal(2999, player.GetCoins());

		// 20 fish minus 6 leaves 14 against a price of 15.
		Database.Instance().AddFish(-6);
		play.Do("tap MessageBox/noBtn", "tap CatSlotMenu/advanceSlotBtn");
		Assert.Contains("15 fish?", play.Screen());
		play.Do("tap MessageBox/yesBtn", "wait 3");
		Assert.Contains("Not enough fish", play.Screen());
		Assert.Equal(14, player.GetFish());

		Database.Instance().AddFish(1);
		play.Do("tap MessageBox/noBtn", "tap CatSlotMenu/advanceSlotBtn", "tap MessageBox/yesBtn");
		// With exactly 15 fish the price is taken at the tap, before the spin finishes, leaving 0.
		Assert.Equal(0, player.GetFish());
		play.Do("wait 3");
		Assert.Contains("SlotPanel/textTitle", play.Screen());
	}

	[Fact]
	public void PaidCrazySpinGivesElevenSpins ()
	{
		Play play = ToSlot();
		Prime31.GoogleIAB.testPaid = true;
		play.Do("tap CatSlotMenu/crazySlotBtn", "tap MessageBox/yesBtn", "wait 3");
		Assert.Contains("SlotPanel/textTimes: x11", play.Screen());
		// Each back tap uses up one spin, so ten taps bring x11 down to x1.
		for (int i = 0; i < 10; i++)
			play.Do("tap SlotPanel/backBtn");
		// The newline stops "x11" from matching, since "x1" alone is a prefix of it.
		Assert.Contains("SlotPanel/textTimes: x1\n", play.Screen());
		Assert.Equal(ItemState.Bought, Database.Instance().ships[4].itemState);
		Assert.True(DailyMissionManager.Instance().missionList[1].IsClear());
		// The eleventh tap uses the last spin and closes the panel.
		play.Do("tap SlotPanel/backBtn");
		Assert.DoesNotContain("SlotPanel/", play.Screen());
	}
}
