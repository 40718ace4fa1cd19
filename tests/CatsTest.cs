/*
 * Exercises the hub's cats menu: paid upgrades, the level cap, swiping along the cat list, rank
 * rewards and the upgrade menu reached from the result screen. Each test first calls OpenCats,
 * which starts a hub session, opens the menu and caches the player, the weapon array and the audio
 * manager in fields. The assertions then read and change those objects in place, such as coins or
 * a cat's level, to set up a case without going through menus.
 */
using UnityEngine;
using Xunit;

public class CatsTest
{
	/// <summary>
	/// These are filled by OpenCats, which each test calls first. xUnit creates a new CatsTest for
	/// every test, so nothing carries over between tests.
	/// </summary>
	Play play;
	Player player;
	Weapon[] cats;
	AudioManager am;

	// The cats menu after the cat tutorial, open on Gunner Cat.
	void OpenCats ()
	{
		play = new Play().ToHub();
		Database.Instance().tutorials[1] = 0;
		player = Database.Instance().player;
		cats = WeaponManager.Instance().weapons;
		am = AudioManager.Instance();
		play.Do("tap ReadyMenu/catsBtn", "wait 2");
	}

	[Fact]
	public void UpgradeCatInCatsMenu ()
	{
		OpenCats();
		// One swipe of -200 steps to Cannon Cat. The panel then shows the next level, 2, and its
		// price, 1,000, while the cat itself is level 1 and 4,500 coins remain.
		play.Do("swipe CatsMenu/slotList -200", "wait 1", "tap CatUpgradePanel/upgradeBtn");
		string screen = play.Screen();
		Assert.Contains("CatUpgradePanel/textName: Cannon Cat", screen);
		Assert.Contains("CatUpgradePanel/textLevel: LV: 2", screen);
		Assert.Contains("CatUpgradePanel/textCoins: 1,000", screen);
		Assert.Contains("CatsMenu/slotList/catsList/cat3: Cannon Cat LV 1", screen);
		Assert.Contains("InfoMenu/textCoins: 4,500", screen);
		Assert.Equal(1, cats[(int)WeaponType.Cannon].level);
		Assert.Equal(4500, player.GetCoins());

		// 999 is one short of that 1,000, so the upgrade is refused, the coins are untouched and
		// the error clip plays.
		player.coins = 999;
		play.Do("tap CatUpgradePanel/upgradeBtn");
		Assert.Equal(1, cats[(int)WeaponType.Cannon].level);
		Assert.Equal(999, player.GetCoins());
		Assert.Equal(am.errorClip, am.menuSource.lastPlayed);

		play.Do("tap CatsMenu/backBtn", "wait 2");
		Assert.DoesNotContain("CatUpgradePanel", play.Screen());
		// Reloading from the data directory keeps level 1.
		new Play(play.dataDir).ToHub();
		Assert.Equal(1, WeaponManager.Instance().weapons[(int)WeaponType.Cannon].level);
	}

	[Fact]
	public void UpgradeStopsAtMax ()
	{
		OpenCats();
		Weapon cat = cats[(int)WeaponType.MachineGun];
		// The cat is one level below the cap, with 18000 coins and 15 fish, which is exactly what
		// the last step costs, since both end at 0.
		cat.level = cat.maxLevel - 1;
		player.coins = 18000;
		player.fish = 15;
		play.Do("tap CatUpgradePanel/upgradeBtn");
		Assert.Equal(cat.maxLevel, cat.level);
		Assert.Equal(0, player.GetCoins() + player.GetFish());
		Assert.Equal(am.upgradeMaxClip, am.menuSource.lastPlayed);
		string screen = play.Screen();
		// At the cap the price line is removed and the button is disabled.
		Assert.Contains("CatUpgradePanel/textLevel: LV: MAX", screen);
		Assert.DoesNotContain("CatUpgradePanel/textCoins", screen);
		Assert.False(MenuSystem.Instance().catsMenu.upgradePanel.upgradeBtn.enabled);
	}

	[Fact]
	public void SwipeStepsToOwnedCatsWithinTheList ()
	{
		OpenCats();
		CatsMenuController controller = MenuSystem.Instance().catsMenu.slotList.controller;
		// Even a -20 swipe steps one cat, and a positive swipe goes back. Swiping never opens the
		// upgrade panel.
		play.Do("swipe CatsMenu/slotList -20");
		Assert.Equal(1, controller.curIndex);
		play.Do("swipe CatsMenu/slotList 200");
		Assert.Equal(0, controller.curIndex);
		Assert.DoesNotContain("CatUpgradePanel", play.Screen());

		play.Do("swipe CatsMenu/slotList -200", "swipe CatsMenu/slotList -200", "swipe CatsMenu/slotList -200");
		// Three swipes move from 0 to 4, and the next goes to 14, skipping cats in between. The
		// list's x fits -240 - 110 × index at both points: -240 - 440 = -680 and -240 - 1540 =
		// -1780.
		Assert.Equal(4, controller.curIndex);
		Assert.Equal(-680, controller.catsList.transform.localPosition.x);
		play.Do("swipe CatsMenu/slotList -200");
		Assert.Equal(14, controller.curIndex);
		Assert.Equal(-1780, controller.catsList.transform.localPosition.x);

		// A rich cat won: the list opens on it, its guard frame by level.
		cats[(int)WeaponType.RichCat].itemState = ItemState.Bought;
		cats[(int)WeaponType.RichCat].level = 5;
		MenuSystem.Instance().catsMenu.SetCat(WeaponType.RichCat);
		Assert.Contains("cat14: Lucky Cat LV 5", play.Screen());
		Assert.Equal(1, cats[14].upgradeMenu.GetComponent<RichCatPreview>().guardHead.frame);
	}

	[Fact]
	public void RanksGiveFishAndUnlockCats ()
	{
		OpenCats();
		UnlockManager ulm = UnlockManager.Instance();
		// Sailing 3000 leaves 22 fish and a fishGet of 2. UnlockAll then raises rank and fishGet
		// to 10.
		player.SetDistance(3000);
		Assert.Equal(22, player.GetFish());
		Assert.Equal(2, player.fishGet);
		ulm.UnlockAll();
		Assert.Equal(10, player.rank);
		Assert.Equal(10, player.fishGet);

		// Rank1 adds Drone Cat to the list at level 0. A card only makes a cat OnSale, not Bought.
		ulm.Rank1();
		Assert.Contains("cat0: Drone Cat LV 0", play.Screen());
		ulm.UnlockCatCard(WeaponType.BeamGun);
		Assert.Equal(ItemState.OnSale, cats[(int)WeaponType.BeamGun].itemState);
	}

	[Fact]
	public void ResultUpgradeOpensOnTheTeamsCats ()
	{
		OpenCats();
		CatUpgradeMenu menu = MenuSystem.Instance().resultMenu.catUpgradeMenu;
		play.Do("tap CatsMenu/backBtn", "wait 2");
		// Opened with its cat bar, the menu starts on the team's first cat. Tapping cat2 then
		// upgrades Repair Cat and updates the bar.
		menu.ShowMenuWithCatBar();
		Assert.Contains("CatUpgradePanel/textName: Gunner Cat", play.Screen());
		play.Do("tap CatUpgradeMenu/catBar/cat2", "tap CatUpgradePanel/upgradeBtn");
		Assert.Contains("CatUpgradeMenu/catBar/cat2: Repair Cat LV 1", play.Screen());
		Assert.Contains("CatUpgradePanel/textName: Repair Cat", play.Screen());
	}
}
