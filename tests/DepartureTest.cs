/*
 * Checks the way from the hub into a running stage: the ready panel's mission text and team bar,
 * paying for a stage's required items, filling a ship's team, stage settings that fix ship and
 * cats, and the base screen's stamina, ship and team checks. Tests change singletons such as the
 * player, a level or a weapon directly, then act through Play commands and read the screen text. A
 * departure is confirmed by GameManager's playing flag. ToStage picks the stage the ready panel
 * uses, and a new Play over the same data directory reloads what was saved.
 */
using UnityEngine;
using Xunit;

public class DepartureTest
{
	[Fact]
	public void ReadyPanelDepartsIntoTheStage ()
	{
		Play play = new Play().ToHub();
		Player p = Database.Instance().player;
		// Back closes the ready panel.
		play.Do("tap ReadyMenu/readyBtn", "wait 1", "back", "wait 1");
		Assert.DoesNotContain("ReadyPanel/", play.Screen());
		// A new player plays the first stage, then the one chosen on the map.
		Assert.Contains("ReadyPanel/textMission: Sail 50 km", play.Do("tap ReadyMenu/readyBtn", "wait 1", "screen"));
		play.Do("back", "wait 1");
		// ToStage(13) chooses stage 13, whose mission and reward the panel then shows.
		play.ToStage(13);
		string s = play.Do("tap ReadyMenu/readyBtn", "wait 1", "screen");
		Assert.Contains("ReadyPanel/textMission: Sail 30 km\nReadyPanel/textReward: +100 EXP", s);
		Assert.Contains("ReadyPanel/catTeamBar/slot0: Gunner Cat LV 0", s);
		// Stage 13 needs ITEM_2 (1000 coins).
		s = play.Do("tap ReadyPanel/playBtn", "wait 2.5", "screen");
		// 5000 coins less the 1000 for ITEM_2 leaves 4000. The bought item is kept in itemsData,
		// and Cannon Cat sits in the player controller's second slot.
		Assert.Equal(4000, p.coins);
		Assert.Equal("ITEM_2", Assert.Single(p.itemsData).itemID);
		Assert.Contains("PlayerController/slot1/Cannon", s);
		Assert.DoesNotContain("ReadyPanel/", s);
	}

	[Fact]
	public void ItemsAreCheckedBeforeAnyCoinsAreTaken ()
	{
		Play play = new Play().ToHub().ToStage(13);
		Player p = Database.Instance().player;
		// ITEM_3 is listed first. From the amounts below it costs 1500, since 2500 buys both and
		// ends at 0.
		EnemyManager.Instance().levels[13].items = new[] { "ITEM_3", "ITEM_2" };
		p.coins = 1200;
		play.Do("tap ReadyMenu/readyBtn", "wait 1", "tap ReadyPanel/playBtn");
		// At 1200 the first item already fails, so nothing is taken or added.
		Assert.Contains("Not enough coins", play.Screen());
		Assert.Equal(1200, p.coins);
		Assert.Empty(p.itemsData);
		// Each passes alone, but not both together.
		p.coins = 2000;
		play.Do("tap MessageBox/noBtn", "wait 0.5", "tap ReadyPanel/playBtn", "wait 0.5", "tap MessageBox/noBtn", "wait 0.5");
		// At 2000, ITEM_3 (1500) would pass and leave 500 for ITEM_2 (1000). The coins stay 2000,
		// so every price is checked before ITEM_3 is paid.
		Assert.Equal(2000, p.coins);
		p.coins = 2500;
		play.Do("tap ReadyPanel/playBtn", "wait 2.5");
		// 2500 covers 1500 + 1000 exactly, so both items are added and the stage starts.
		Assert.Equal(0, p.coins);
		Assert.Equal(2, p.itemsData.Count);
		Assert.True(GameManager.Instance().playing);
	}

	[Fact]
	public void TeamIsFilledAndSavedButTheShipNeedsMoreCats ()
	{
		Play play = new Play();
		Database d = Database.Instance();
		d.tutorials[(int)TutorialStage.GetGift] = 0;
		// The cheat button, then a long swipe to the end of the ship list, lands on ship 100005,
		// which shows no ready button.
		play.ToHub().Do("tap ReadyMenu/cheatBtn", "swipe ReadyMenu/shipSelectBoard/list/btn -5000", "wait 1");
		Assert.Equal(100005, d.player.curShip);
		Assert.DoesNotContain("ReadyMenu/readyBtn", play.Screen());
		// Swiping back 800 lands on 100001.
		play.Do("swipe ReadyMenu/shipSelectBoard/list/btn 800", "wait 1");
		Assert.Equal(100001, d.player.curShip);
		string s = play.Do("tap ReadyMenu/readyBtn", "wait 1", "screen");
		// Slot 3 is empty (+), and the tutorial asks for a cat on board.
		Assert.Contains("ReadyPanel/catTeamBar/slot3: +", s);
		Assert.Contains("TutorialManager/instruction: Put a cat on board.", s);
		s = play.Do("tap ReadyPanel/catTeamBar/slot0", "screen");
		// The select bar lists cats only up to cat2.
		Assert.Contains("catSelectBar/cat2: Repair Cat", s);
		Assert.DoesNotContain("catSelectBar/cat3", s);
		// Cannon Cat fills slot 0, but the ship still has too few cats. Answering yes leads to the
		// cat slot menu.
		s = play.Do("tap ReadyPanel/catTeamBar/catSelectBar/cat1", "tap ReadyPanel/playBtn", "wait 0.5", "screen");
		Assert.Contains("slot0: Cannon Cat", s);
		Assert.Contains("Not enough cats", s);
		Assert.Contains("CatSlotMenu/normalSlotBtn", play.Do("tap MessageBox/yesBtn", "wait 3", "screen"));
		// The team choice was saved for ships[1] even though the stage never started.
		new Play(play.dataDir);
		Assert.Equal(WeaponType.Cannon, Database.Instance().ships[1].team.weapons[0]);
	}

	[Fact]
	public void StageConfigFixesShipAndTeam ()
	{
		Play play = new Play().ToHub().ToStage(13);
		Level level = EnemyManager.Instance().levels[13];
		// In these JSON configs the cat name and the ship id each map to a number. The cat's
		// number shows as its level after departure.
		level.catInfo = "{\"FrozenGun\":2}";
		level.shipInfo = "{\"100003\":2}";
		string s = play.Do("tap ReadyMenu/readyBtn", "wait 1", "tap ReadyPanel/catTeamBar/slot0", "screen");
		Assert.Contains("slot0: Frost Cat", s);
		// A fixed team hides the select bar.
		Assert.DoesNotContain("catSelectBar", s);
		play.Do("tap ReadyPanel/playBtn", "wait 2.5");
		Assert.Equal(100003, GameManager.Instance().GetCurShipID());
		// Departure uses ship 100003 with an armor of 140, and slot 0's cat is at level 2.
		Assert.Equal(140, PlayerController.Instance().maxArmor);
		Assert.Equal(2, InputManager.Instance().equipSlots[0].cat.level);
		// The saved team still holds MachineGun in slot 0, so the stage config is not written into
		// the save.
		Assert.Equal(WeaponType.MachineGun, Database.Instance().GetCurTeam().weapons[0]);
	}

	[Fact]
	public void BaseScreenChecksStaminaShipAndTeam ()
	{
		Play play = new Play().ToHub();
		Player p = Database.Instance().player;
		Program.Get<BaseMenu>().gameObject.SetActive(true);
		p.stamina = 0;
		// Stamina is 0 with staminaTime at the current time, and the start button refuses.
		p.staminaTime = Database.GetTimeSeconds();
		Assert.Contains("Not enough stamina!", play.Do("tap BaseMenu/gameStartBtn", "screen"));
		p.stamina = 3;
		p.distance = 1500;
		// Three stamina, 1500 distance and rank 1 set up the cases below.
		p.rank = 1;
		// An unbought ship doesn't depart, and keeps the stamina.
		play.Do("swipe ReadyMenu/shipSelectBoard/list/btn -200", "wait 1", "tap BaseMenu/gameStartBtn", "wait 2.5");
		Assert.False(GameManager.Instance().playing);
		Assert.Equal(3, p.stamina);
		ShipBuyMenu buy = Program.Get<ShipBuyMenu>();
		// The buy menu is opened directly on ship 100001's ShipInfo. Buying needs 4 cats, so one
		// more weapon is marked bought.
		buy.ShowMenu(GameObject.Find("ReadyMenu/shipSelectBoard/list/target/ship100001").GetComponent<ShipInfo>());
		Assert.Contains("Tips/text: You need get 4 cats first !", play.Do("tap ShipBuyMenu/buyBtn", "screen"));
		WeaponManager.Instance().weapons[0].itemState = ItemState.Bought;
		p.coins = 40000;
		string s = play.Do("tap ShipBuyMenu/buyBtn", "screen");
		// 40000 - 30000 = 10000 coins and fish falls to 0, while the spend counters record 30000
		// and 20.
		Assert.Equal(new[] { 10000, 0, 30000, 20 }, new[] { p.coins, p.fish, p.expSpend, p.fishSpend });
		Assert.Contains("BaseMenu/distancePointText: 500/2000", s);
		Assert.Contains("ship100001: Fish Trawler\n", s);
		// The bought ship has no team yet.
		Assert.Contains("Tips/text: Before departure", play.Do("tap BaseMenu/gameStartBtn", "screen"));
		// Swiping back to the starting ship, which has a team, departs and costs one stamina, 3 to
		// 2.
		play.Do("swipe ReadyMenu/shipSelectBoard/list/btn 200", "wait 1", "tap BaseMenu/gameStartBtn", "wait 2.5");
		Assert.Equal(2, p.stamina);
		Assert.True(GameManager.Instance().playing);
	}
}
