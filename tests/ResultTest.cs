using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTest
{
	static Player player { get { return Database.Instance().player; } }

	// A short run of the stage, ended by the ship's loss.
	static Play Run (string ready, string play)
	{
		Play p = new Play().ToHub();
		p.Do("tap " + ready, "wait 1", "tap " + play, "wait 4");
		PlayerController.Instance().Die();
		return p;
	}

	[Fact]
	public void RunEndsOnResultWithLevelupShareAndHome ()
	{
		Play play = Run("ReadyMenu/readyBtn", "ReadyPanel/playBtn");
		player.exp = 499;
		ScoreManager sm = ScoreManager.Instance();
		Database data = Database.Instance();
		int coins = player.GetCoins(), km = (int)sm.GetDistance();
		play.Do("wait 5");
		string screen = play.Screen();
		Assert.Contains("ResultMenu/distanceText: " + km + " km", screen);
		Assert.Contains("ResultMenu/textCoins: " + sm.GetTotalCoins(), screen);
		Assert.Contains("ResultMenu/tDistanceReward: +" + (int)(sm.GetDistance() * data.GetCurStage().expFactor * 0.5f) + " EXP", screen);
		Assert.Contains("LevelupPanel/textLevel: LV.2", screen);
		Assert.Contains("LevelupPanel/textCoins: +2,000", screen);
		Assert.DoesNotContain("ResultMenu/homeBtn", play.Do("wait 5", "screen"));
		Assert.Equal(2, player.level);
		Assert.Equal(coins + 2000 + sm.GetTotalCoins(), player.GetCoins());
		Assert.Equal(km, PlayerPrefs.GetFloat("LevelMaxDistance" + data.GetCurStageIndex()));

		play.Do("tap LevelupPanel/shareBtn");
		Assert.Contains("UnityWeChatHelper.Share(I levelled up!, My cat crew reached level 2!", play.Do("tap SharePanel/friendsBtn"));
		play.Do("tap LevelupPanel/backBtn", "wait 3");
		screen = play.Screen();
		Assert.Contains("ResultMenu/textTotalCoins: " + (coins + sm.GetTotalCoins()).ToString("n0"), screen);
		Assert.Contains("ResultMenu/homeBtn", screen);
		Assert.Contains("ResultMenu/textLevel: 2", screen);
		play.Do("tap ResultMenu/shareBtn");
		Assert.Contains(", True)", play.Do("tap SharePanel/timelineBtn"));
		play.Do("back", "wait 3");
		Assert.DoesNotContain("ResultMenu/", play.Screen());
		Assert.Contains("ReadyMenu/readyBtn", play.Screen());
	}

	[Fact]
	public void SubshipBonusBestDistanceExpCapAndUnlocksAtTheirLevel ()
	{
		Play play = new Play().ToHub();
		Database data = Database.Instance();
		ScoreManager sm = ScoreManager.Instance();
		ResultMenu rm = MenuSystem.Instance().resultMenu;
		sm.coins = 2000;
		data.GetCurShip().subships = new SubshipType[] { SubshipType.Gold };
		sm.distance = 20000;
		PlayerPrefs.SetFloat("LevelMaxDistance0", 20000);
		rm.expAdd = 100;
		rm.ShowResult();
		string screen = play.Screen();
		Assert.Contains("ResultMenu/textCoins: 2,200", screen);
		Assert.Contains("ResultMenu/tDistanceReward: +5000 EXP", screen);
		Assert.DoesNotContain("maxDistanceIndicator", screen);
		Assert.Equal(5, player.level);
		Assert.Equal(100, player.exp);

		for (int level = 2; level <= 5; level++)
		{
			screen = play.Do("wait 3", "screen");
			Assert.Contains("LevelupPanel/textLevel: LV." + level, screen);
			Assert.Equal(level == 3, screen.Contains("New ship unlocked: Fish Trawler"));
			Assert.Equal(level == 3, screen.Contains("Subships unlocked!"));
			play.Do("tap LevelupPanel/backBtn");
		}
		screen = play.Do("wait 3", "screen");
		Assert.Contains("ResultMenu/textExpProgress: 100/2500", screen);
		Assert.Contains("ResultMenu/textTotalCoins: 7,000", screen);
		Assert.True(data.ships[1].newGet);
		Assert.False(data.ships[2].newGet);
		Assert.Equal(new[] { 1, 1, 0, 1 }, new[] { "StageState1", "StageState2", "StageState3", "StageState14" }.Select(k => PlayerPrefs.GetInt(k)));

		sm.distance = 20001;
		rm.ShowResult();
		Assert.Contains("ResultMenu/maxDistanceIndicator", play.Screen());
		Assert.Equal(20001, PlayerPrefs.GetFloat("LevelMaxDistance0"));
		data.GetCurShip().subships = new SubshipType[] { SubshipType.Gold, SubshipType.Gold };
		Assert.Equal(0, rm.GetSubshipBonus());
	}

	[Fact]
	public void DailyLevelCountsMissionRewardsAndSellsThroughBilling ()
	{
		Play play = Run("ReadyMenu/bLevel", "DailyLevelPanel/playBtn");
		ScoreManager.Instance().distance = 60;
		int fish = player.GetFish(), coins = player.GetCoins() + ScoreManager.Instance().GetTotalCoins();
		string screen = play.Do("wait 8", "screen");
		Assert.Contains("DailyLevelResultMenu/missionBoard/MissionItem(Clone)/tProgress: 50/50", screen);
		Assert.Contains("DailyLevelResultMenu/tFish: " + (fish + 3), screen);
		Assert.Contains("DailyLevelResultMenu/tCoins: " + coins.ToString(coins > 5000 ? "" : "n0"), screen);
		Assert.Contains("DailyLevelResultMenu/tRemains: Plays left: 2", screen);
		Assert.Contains("DailyLevelResultMenu/bBuy/textReward(Clone)", screen);
		Assert.Equal(fish + 3, player.GetFish());

		Item reward = Database.Instance().GetItemData("ITEM_1").item;
		Assert.Contains("Purchase failed.", play.Do("tap DailyLevelResultMenu/bBuy", "screen"));
		Assert.Equal(0, ItemManager.Instance().GetItemNumInBag(reward));
		Prime31.GoogleIAB.testPaid = true;
		play.Do("tap MessageBox/okBtn", "wait 1", "tap DailyLevelResultMenu/bBuy", "tap DailyLevelResultMenu/bOK", "wait 3");
		Assert.Equal(1, ItemManager.Instance().GetItemNumInBag(reward));
		Assert.Contains("ReadyMenu/readyBtn", play.Screen());
		Assert.DoesNotContain("DailyLevelResultMenu/", play.Screen());
	}

	[Fact]
	public void MissionRewardsReadFromJsonAndGivenOnce ()
	{
		new Play().ToHub();
		MissionManager mm = MissionManager.Instance();
		mm.LoadMission(Database.Instance().GetStage(13));
		List<MissionDetail> m = mm.GetCurMissions();
		MissionBoard board = GameManager.Instance().pauseMenu.missionBoard;
		board.UpdateMissionText();
		MissionItem boss = board.missionItemList[3], cookies = board.missionItemList[4], exp = board.missionItemList[7];
		Assert.Equal(new object[] { "x1", 9, "x1", 4, "x3", 2, "x500", 3 }, new object[] { boss.tReward.text, boss.rewardAnimation.frame,
			boss.tReward2.text, boss.rewardAnimation2.frame, cookies.tReward.text, cookies.rewardAnimation.frame, exp.tReward.text, exp.rewardAnimation.frame });

		m[3].SetProgress(1);
		m[4].SetProgress(10);
		m[7].SetProgress(9000);
		Assert.Equal(1000, mm.GetClearExp());
		mm.UpdateLevelClear();
		mm.UpdateLevelClear();
		ItemManager im = ItemManager.Instance();
		Assert.Equal(new[] { 1, 1, 3 }, new[] { "ITEM_302", "ITEM_200", "ITEM_101" }.Select(id => im.GetItemNumInBag(Database.Instance().GetItemData(id).item)));
		Assert.Equal(2, player.level);
		Assert.Equal(3, PlayerPrefs.GetInt("MissionIndex"));
		mm.LoadMission(Database.Instance().GetStage(13));
		Assert.True(mm.GetCurMissions()[3].IsClear());
		Assert.False(mm.GetCurMissions()[0].IsClear());
	}
}
