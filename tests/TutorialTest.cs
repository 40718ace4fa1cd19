/*
 * Walks the tutorials with taps on a Play session. It checks the stage TutorialManager reports,
 * the per-stage flags in Database.tutorials, where the pointing hand sits and the instruction
 * text. As the tests read them, a flag of 1 means pending and 0 means done. Some tests start from
 * chosen flags, finish stages directly, or open single tip menus to check their timing.
 */
using UnityEngine;
using Xunit;

public class TutorialTest
{
	static TutorialManager tm { get { return TutorialManager.Instance(); } }
	/// <summary>
	/// Read on each access, so it returns the new array when a test replaces it.
	/// </summary>
	static int[] flags { get { return Database.Instance().tutorials; } }

	/// <summary>
	/// The hand must be shown and sit exactly at the button's position shifted by dx, dy; most hub
	/// buttons use -100, 100.
	/// </summary>
	static void HandAt (CustomButton target, float dx, float dy)
	{
		Assert.True(tm.hand.activeInHierarchy);
		Assert.Equal(target.transform.position + new Vector3(dx, dy, 0), tm.hand.transform.position);
	}

	[Fact]
	public void NewPlayerGoesThroughEveryTutorialInOneSitting ()
	{
		Play play = new Play().ToHub();
		ReadyMenu rm = MenuSystem.Instance().readyMenu;
		PresentMenu pm = MenuSystem.Instance().presentPanel;
		Assert.True(tm.InTutorial(TutorialStage.GetGift));
		HandAt(rm.presentBtn, -100, 100);
		// Taking pack1 first is not enough: the hand moves to the first present, and the gift
		// stage stays active until pack0 is taken.
		play.Do("tap ReadyMenu/presentBtn", "wait 1", "tap PresentMenu/scrollingList/pack1/buyBtn", "tap MessageBox/okBtn");
		HandAt(pm.presentButtons[0], -100, 100);
		Assert.True(tm.InTutorial(TutorialStage.GetGift));

		play.Do("tap PresentMenu/scrollingList/pack0/buyBtn", "tap MessageBox/okBtn", "back", "wait 1");
		Assert.Equal(0, flags[(int)TutorialStage.GetGift]);
		Assert.True(tm.InTutorial(TutorialStage.Departure));
		Assert.Contains("TutorialManager/instruction: Tap here to get ready to sail!", play.Screen());
		HandAt(rm.readyBtn, -100, 100);
		play.Do("tap ReadyMenu/readyBtn", "wait 1");
		Assert.Contains("TutorialManager/instruction: Everything is ready. Tap to set sail!", play.Screen());
		HandAt(rm.readyPanel.playBtn, -100, 100);
		play.Do("tap ReadyMenu/itemBtn", "tap ReadyPanel/playBtn", "wait 3");
		Assert.False(tm.InTutorial());
		Assert.False(tm.hand.activeSelf || tm.instruction.gameObject.activeSelf);

		// Plays the level and returns to the hub, where the next pending stage, cat upgrade,
		// starts.
		play.Do("wait 200", "tap LevelupPanel/backBtn", "wait 3", "back", "wait 3");
		Assert.True(tm.InTutorial(TutorialStage.UpgradeCat));
		HandAt(rm.catsBtn, -100, 100);
		play.Do("tap ReadyMenu/catsBtn", "wait 2", "tap CatUpgradePanel/upgradeBtn", "wait 1", "back", "wait 1", "back", "wait 3");
		Assert.True(tm.InTutorial(TutorialStage.FeedCat));
		play.Do("tap ReadyMenu/catsBtn", "wait 2", "back", "wait 1", "back", "wait 2");
		Assert.True(tm.InTutorial(TutorialStage.UpgradeShip));
		HandAt(rm.shipsBtn, -100, 100);
		play.Do("tap ReadyMenu/shipsBtn", "tap ReadyMenu/catsBtn", "wait 2", "back", "wait 1", "back", "wait 2");
		Assert.True(tm.InTutorial(TutorialStage.SlotCat));
		play.Do("tap ReadyMenu/catsBtn", "wait 2", "tap CatsMenu/slotBtn", "wait 2", "tap CatSlotMenu/advanceSlotBtn", "wait 6",
			"tap SlotPanel/backBtn", "wait 1", "tap CatSlotMenu/backBtn", "wait 3", "tap CatsMenu/backBtn", "wait 3");
		Assert.True(tm.InTutorial(TutorialStage.Item));
		HandAt(rm.itemBtn, -100, 100);
		play.Do("tap ReadyMenu/itemBtn", "tap ReadyMenu/readyBtn", "wait 1", "tap ReadyPanel/catTeamBar/slot1");
		Assert.True(tm.InTutorial(TutorialStage.SelectNewCat));
		Assert.Contains("TutorialManager/instruction: Now pick your new cat!", play.Screen());
		play.Do("tap ReadyPanel/catTeamBar/catSelectBar/cat0");
		Assert.False(tm.InTutorial());
		Assert.True(tm.FinishAllTutorials());
	}

	[Fact]
	public void SlotTutorialSpinsFreeForATutorialCatAndLeadsBack ()
	{
		Play play = new Play();
		// Only index 2 is pending, so the hub leads straight to the slot.
		Database.Instance().tutorials = new[] { 0, 0, 1, 0, 0, 0, 0, 0 };
		// Switched before ToHub, so the texts checked below are in Chinese.
		Language.SwitchLanguage(LanguageCode.ZH);
		play.ToHub();
		MenuSystem ms = MenuSystem.Instance();
		HandAt(ms.readyMenu.catsBtn, 100, 50);
		play.Do("tap ReadyMenu/catsBtn", "wait 2");
		HandAt(ms.catsMenu.slotBtn, -100, 100);
		play.Do("tap CatsMenu/slotBtn", "wait 2");
		HandAt(ms.catSlotMenu.advanceSlotBtn, -90, 100);
		play.Do("tap CatSlotMenu/advanceSlotBtn", "wait 1");
		// The tutorial spin hides the hand and clears flag 2 at the tap, before the reels stop.
		Assert.False(tm.hand.activeSelf);
		Assert.Equal(0, flags[2]);
		Assert.Contains("CatSlotMenu/slotMachineChina/reels", play.Screen());
		Assert.Contains("SlotPanel/textTitle: 获得新猫咪！", play.Do("wait 5", "screen"));
		// Fish stay at 20, so this spin costs nothing, unlike the 15-fish advance spin.
		Assert.Equal(20, Database.Instance().player.GetFish());
		Weapon[] cats = WeaponManager.Instance().weapons;
		// Passes if at least one of the listed cats is bought and marked as new.
		Assert.Contains(new[] { 0, 2, 7, 8 }, i => cats[i].itemState == ItemState.Bought && cats[i].newGet == 1);
		play.Do("tap SlotPanel/backBtn", "wait 1");
		HandAt(ms.catSlotMenu.backBtn, 100, 100);
		Assert.Contains("TutorialManager/instruction: 太棒了！现在返回吧。", play.Screen());
		play.Do("tap CatSlotMenu/backBtn", "wait 3");
		Assert.False(tm.InTutorial() || tm.hand.activeSelf);
	}

	[Fact]
	public void HubStartsTheFirstPendingInItsOrderAndOptionsKeepThem ()
	{
		Play play = new Play();
		// Set before ToHub; the gift stage then starts out done, with its flag at 0 on arrival.
		Database.Instance().player.presentInfo = 1;
		play.ToHub();
		Assert.Equal(0, flags[(int)TutorialStage.GetGift]);
		ReadyMenu rm = MenuSystem.Instance().readyMenu;
		TutorialStage[] order = { TutorialStage.Departure, TutorialStage.UpgradeCat, TutorialStage.FeedCat,
			TutorialStage.UpgradeShip, TutorialStage.SlotCat, TutorialStage.Item };
		foreach (TutorialStage s in order)
		{
			// Each ShowMenu starts the first pending stage in the order above; finishing it and
			// passing through options must neither restart nor skip one.
			rm.ShowMenu();
			Assert.True(tm.InTutorial(s));
			tm.curTutorial.SaveFinish();
			tm.curTutorial.FinishTutorial();
			play.Do("tap ReadyMenu/optionBtn", "back");
			rm.ShowMenu();
		}
		Assert.False(tm.InTutorial());
		// Every listed stage is cleared, but index 7 is never reached and stays pending, so
		// FinishAllTutorials is false.
		Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 0, 1 }, flags);
		Assert.False(tm.FinishAllTutorials());
		// The stored values follow the flags, with "Tutorial7" one above "Tutorial0".
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial7") - PlayerPrefs.GetInt("Tutorial0"));
	}

	[Fact]
	public void TipsCloseOnATapOnlyAfterTheirIntervalAndTheGoalTipPauses ()
	{
		Play play = new Play().ToHub();
		TutorialCatTeamTip team = Program.Get<TutorialCatTeamTip>();
		team.ShowMenu();
		// Half a second in, a tap does not yet close the tip.
		play.Do("wait 0.5", "tap TutorialCatTeamTip");
		Assert.True(team.gameObject.activeSelf);
		// After one second in all, the tap closes it and opens the mood tip, which ignores the tap
		// that comes straight after.
		play.Do("wait 0.5", "tap TutorialCatTeamTip", "tap TutorialCatMoodTip");
		Assert.False(team.gameObject.activeSelf);
		Assert.True(team.catMoodTip.gameObject.activeSelf);
		play.Do("wait 1", "tap TutorialCatMoodTip");
		Assert.False(team.catMoodTip.gameObject.activeSelf);

		Program.Get<BaseMenu>().gameObject.SetActive(true);
		// While the basement tip shows, the ship list is locked; tapping the button placed over
		// ship upgrade unlocks it and hides the tip bar.
		Program.Get<TutorialBasementTip>().ShowMenu();
		Assert.False(tm.shipBoard.list.enabled);
		Assert.Contains("BaseMenu/tipBar/text: Upgrade your ship !", play.Do("wait 1", "tap TutorialBasementTip", "screen"));
		Assert.Equal(tm.shipUpgradeBtn.position, tm.tapBtn.transform.position);
		play.Do("tap BaseMenu/tapLayer/tapBtn");
		Assert.True(tm.shipBoard.list.enabled && !tm.tipBar.gameObject.activeSelf);

		TutorialGoalTip goal = Program.Get<TutorialGoalTip>();
		goal.ShowMenu();
		// The goal tip pauses the game by setting the time scale to zero; back sets it to 1 again.
		Assert.Equal(0, Time.timeScale);
		play.Do("back");
		Assert.Equal(1, Time.timeScale);
		Assert.False(goal.gameObject.activeSelf);
	}
}
