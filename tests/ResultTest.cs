/*
 * Checks what follows a run: the result menu's coins, distance and experience, level-up panels
 * with their coins, sharing and unlocks, the subship coin bonus, the best-distance record, the
 * daily level and mission rewards. Run starts stage 13 from the hub with the given ready and play
 * buttons, sails for four seconds and then destroys the ship. The result is then read after later
 * waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTest
{
	static Player player { get { return Database.Instance().player; } }

	/// <summary>
	/// Counts the bag's copies of the item behind a database item id.
	/// </summary>
	static int Bag (string id)
	{
		return ItemManager.Instance().GetItemNumInBag(Database.Instance().GetItemData(id).item);
	}

	// A short run from the hub, ended by the ship's loss.
	static Play Run (string ready, string play)
	{
		Play p = new Play().ToHub().ToStage(13);
		p.Do("tap " + ready, "wait 1", "tap " + play, "wait 4");
		PlayerController.Instance().Die();
		return p;
	}

	[Fact]
	public void RunEndsOnResultWithLevelupShareAndHome ()
	{
		Play play = Run("ReadyMenu/readyBtn", "ReadyPanel/playBtn");
		// Experience is set to 499 after the loss but before the result counts it. The distance
		// reward is distance × 4 × 0.5, so any reward of at least 1 crosses the 500 needed for
		// level 2.
		player.exp = 499;
		ScoreManager sm = ScoreManager.Instance();
		int coins = player.GetCoins(), exp = (int)(sm.GetDistance() * 4 * 0.5f);
		string screen = play.Do("wait 5", "screen");
		Assert.Contains("ResultMenu/distanceText: " + (int)sm.GetDistance() + " km\nResultMenu/textCoins: " + sm.GetTotalCoins(), screen);
		Assert.Contains("ResultMenu/tDistanceReward: +" + exp + " EXP", screen);
		// Reaching level 2 grants 2000 coins, and those coins are added to the saved total with
		// the run's coins.
		Assert.Contains("LevelupPanel/textCoins: +2,000\nLevelupPanel/textLevel: LV.2", screen);
		// While the level-up panel is up, the result's home button stays hidden.
		Assert.DoesNotContain("ResultMenu/homeBtn", play.Do("wait 5", "screen"));
		Assert.Equal(coins + 2000 + sm.GetTotalCoins(), player.GetCoins());

		play.Do("tap LevelupPanel/shareBtn");
		Assert.Contains("UnityWeChatHelper.Share(I levelled up!, My cat crew reached level 2!", play.Do("tap SharePanel/friendsBtn"));
		screen = play.Do("tap LevelupPanel/backBtn", "wait 3", "screen");
		Assert.Contains("ResultMenu/textTotalCoins: " + (coins + sm.GetTotalCoins()).ToString("n0"), screen);
		// Progress for level 2 is 499 + reward − 500 = reward − 1 out of 1000.
		Assert.Contains("ResultMenu/textLevel: 2\nResultMenu/textExpProgress: " + (exp - 1) + "/1000", screen);
		// Back from the result returns to the hub.
		screen = play.Do("back", "wait 3", "screen");
		Assert.True(screen.Contains("ReadyMenu/readyBtn") && !screen.Contains("ResultMenu/"));
	}

	[Fact]
	public void SubshipBonusBestDistanceExpCapAndUnlocksAtTheirLevel ()
	{
		Play play = new Play().ToHub();
		Database data = Database.Instance();
		ScoreManager sm = ScoreManager.Instance();
		ResultMenu rm = MenuSystem.Instance().resultMenu;
		// One Gold subship adds 10 %: 2000 coins are shown as 2,200.
		sm.coins = 2000;
		sm.distance = 20000;
		data.GetCurShip().subships = new[] { SubshipType.Gold };
		// The stored best equals this run's distance, so no best-distance indicator is shown. At
		// 20001 the indicator appears and the new best is stored.
		PlayerPrefs.SetFloat("LevelMaxDistance0", 20000);
		rm.expAdd = 100;
		rm.ShowResult();
		string screen = play.Screen();
		Assert.Contains("ResultMenu/textCoins: 2,200\nResultMenu/textTotalCoins: 5,000", screen);
		// The distance reward is shown capped at 5000 EXP.
		Assert.Contains("ResultMenu/tDistanceReward: +5000 EXP", screen);
		Assert.DoesNotContain("maxDistanceIndicator", screen);
		Assert.Equal(new[] { 5, 100 }, new[] { player.level, player.exp });

		// Each level from 2 to 5 shows its own panel, and only level 3 unlocks the Fish Trawler
		// and subships.
		for (int level = 2; level <= 5; level++)
		{
			screen = play.Do("wait 3", "screen");
			Assert.Contains("LevelupPanel/textLevel: LV." + level, screen);
			Assert.Equal(level == 3, screen.Contains("New ship unlocked: Fish Trawler\nSubships unlocked!"));
			play.Do("tap LevelupPanel/backBtn");
		}
		screen = play.Do("wait 3", "screen");
		Assert.Contains("ResultMenu/textTotalCoins: 7,000", screen);
		Assert.Contains("ResultMenu/textExpProgress: 100/2500", screen);
		Assert.True(data.ships[1].newGet && !data.ships[2].newGet);
		// Stages 1, 2 and 14 are marked by the level-ups, and stage 3 is not.
		Assert.Equal(new[] { 1, 1, 0, 1 }, new[] { 1, 2, 3, 14 }.Select(i => PlayerPrefs.GetInt("StageState" + i)));

		sm.distance = 20001;
		rm.ShowResult();
		Assert.Contains("ResultMenu/maxDistanceIndicator", play.Screen());
		Assert.Equal(20001, PlayerPrefs.GetFloat("LevelMaxDistance0"));
		data.GetCurShip().subships = new[] { SubshipType.Gold, SubshipType.Gold };
		// Two Gold subships give no bonus.
		Assert.Equal(0, rm.GetSubshipBonus());
		// A team with an empty place still counts its cats' upgrades.
		data.GetCurTeam().weapons = new[] { WeaponType.Cannon, WeaponType.None };
		rm.UpdateLevelUpTimes();
		Assert.Contains("ResultMenu/catUpgradeBtnNum/text: 7\n", play.Screen());
	}

	[Fact]
	public void DailyLevelCountsMissionRewardsAndSellsThroughBilling ()
	{
		Play play = new Play().ToHub();
		ScoreManager sm = ScoreManager.Instance();
		string screen = play.Do("tap ReadyMenu/bLevel", "wait 1", "tap DailyLevelPanel/playBtn", "wait 7", "tap InGameUI/pauseBtn", "screen");
		Assert.Contains("tDescription: Sail 50 km\nPauseMenu/missionBoard/MissionItem(Clone)/progressBar/bar\nPauseMenu/missionBoard/MissionItem(Clone)/tProgress: " + (int)sm.GetDistance() + "/50", screen);
		GameManager.Instance().pauseMenu.Die();
		// A distance of 60 caps the 50 km mission at 50/50.
		sm.distance = 60;
		sm.coins = 70;
		screen = play.Do("wait 8", "screen");
		Assert.Contains("MissionItem(Clone)/tProgress: 50/50", screen);
		// The shown coins are the run's 70 plus 5000, with 23 fish.
		Assert.Contains("DailyLevelResultMenu/tFish: 23\nDailyLevelResultMenu/tCoins: 5070", screen);
		Assert.Contains("DailyLevelResultMenu/tRemains: Plays left: 2", screen);

		Prime31.GoogleIAB.testPaid = true;
		// With billing set to pay, buy puts one ITEM_1 in the bag, and OK returns to the hub.
		play.Do("tap DailyLevelResultMenu/bBuy", "tap DailyLevelResultMenu/bOK", "wait 3");
		Assert.Equal(1, Bag("ITEM_1"));
		Assert.Contains("ReadyMenu/readyBtn", play.Screen());
	}

	[Fact]
	public void MissionRewardsReadFromJsonAndGivenOnce ()
	{
		new Play().ToHub();
		MissionManager mm = MissionManager.Instance();
		mm.LoadMission(Database.Instance().GetStage(13));
		MissionBoard board = GameManager.Instance().pauseMenu.missionBoard;
		board.UpdateMissionText();
		MissionItem boss = board.missionItemList[3];
		// The fourth mission's reward shows "x1" with animation frames 9 and 4.
		Assert.Equal(new object[] { "x1", 9, 4 }, new object[] { boss.tReward.text, boss.rewardAnimation.frame, boss.rewardAnimation2.frame });
		foreach (int i in new[] { 3, 4, 7 })
			mm.GetCurMissions()[i].SetProgress(9000);
		Assert.Equal(1000, mm.GetClearExp());
		mm.UpdateLevelClear();
		// The second call grants nothing more: the items are in the bag once, the level is 2 and
		// MissionIndex is 3.
		mm.UpdateLevelClear();
		Assert.Equal(new[] { 1, 1, 3, 2, 3 }, new[] { Bag("ITEM_302"), Bag("ITEM_200"), Bag("ITEM_101"), player.level, PlayerPrefs.GetInt("MissionIndex") });
	}
}
