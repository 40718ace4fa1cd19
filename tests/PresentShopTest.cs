/*
 * Checks the present packs and the shop: a free pack, paid packs when billing fails and when it
 * succeeds, page clamping in the pack list, and packs that open by themselves on hub visits.
 * Claimed packs are kept as bits in Player.presentInfo. Pack 0 alone gives 1 and pack 1 alone
 * gives 2. Seven claims packs 0 to 2, and 63 claims all six, which hides the present button.
 */
using Prime31;
using UnityEngine;
using Xunit;

public class PresentShopTest
{
	/// <summary>
	/// Returns 0 when the item is not in the bag at all.
	/// </summary>
	static int Num (string id) { Item i = ItemManager.Instance().GetItemInBag(id); return i == null ? 0 : i.num; }

	static Player P { get { return Database.Instance().player; } }

	/// <summary>
	/// A stage 3 map button made outside the panel, used only to request a paid unlock.
	/// </summary>
	static MapButon StageButton ()
	{
		MapButon b = new GameObject("stage").AddComponent<MapButon>();
		b.stageIndex = 3;
		return b;
	}

	[Fact]
	public void FreePackFromHub ()
	{
		Play play = new Play().ToHub();
		// The count on the button is the number of unclaimed packs, six on a fresh save.
		Assert.Contains("ReadyMenu/presentBtnNum/text: 6", play.Screen());
		string said = play.Do("tap ReadyMenu/presentBtn", "wait 1", "tap PresentMenu/scrollingList/pack0/buyBtn", "wait 1", "screen");
		Assert.Contains("MessageBox/textTitle: 恭喜您！", said);
		Assert.Contains("PresentMenu/scrollingList/pack0/gotBtn", said);
		Assert.Equal(5, Num("ITEM_1"));
		Assert.Equal(5, Num("ITEM_0"));
		Assert.Equal(1, P.presentInfo);
		// Claiming the pack also clears the GetGift tutorial step.
		Assert.Equal(0, Database.Instance().tutorials[(int)TutorialStage.GetGift]);
		play.Do("tap MessageBox/okBtn", "wait 1", "tap PresentMenu/backBtn", "wait 1");
		Assert.Contains("ReadyMenu/presentBtnNum/text: 5", play.Screen());
	}

	[Fact]
	public void ClaimsLastAndPagesClamp ()
	{
		Play play = new Play().ToHub();
		play.Do("tap ReadyMenu/presentBtn", "wait 1", "tap PresentMenu/scrollingList/pack0/buyBtn", "wait 1");
		play = new Play(play.dataDir).ToHub();
		PresentMenu pm = MenuSystem.Instance().presentPanel;
		play.Do("tap ReadyMenu/presentBtn", "wait 1");
		// After the rebuild the list opens on pack 1, past the claimed pack 0.
		Assert.Equal(1, pm.scrollingList.GetIndex());
		Assert.Contains("pack0/gotBtn", play.Screen());
		// Two left taps from index 1 stop at 0.
		play.Do("tap PresentMenu/leftButton", "tap PresentMenu/leftButton", "wait 1");
		Assert.Equal(0, pm.scrollingList.GetIndex());
		for (int i = 0; i < 7; i++)
			play.Do("tap PresentMenu/rightButton");
		// Seven right taps and a further swipe stop the page at index 5, the last page.
		play.Do("wait 1", "swipe PresentMenu/scrollingList -300", "wait 1");
		Assert.Equal(5, pm.uiPage.index);
		play.Do("swipe PresentMenu/scrollingList 300", "wait 1");
		Assert.Equal(4, pm.uiPage.index);
		play.Do("tap PresentMenu/leftButton", "wait 1");
		Assert.Equal(3, pm.scrollingList.GetIndex());
		// Pages are 960 wide: index 3 gives 3 × -960 = -2880.
		Assert.Equal(-2880, pm.scrollingList.target.localPosition.x, 1);
	}

	[Fact]
	public void UnpaidGrantsNothing ()
	{
		Play play = new Play().ToHub();
		int fish = P.GetFish(), coins = P.GetCoins();
		// Without a paid purchase, the pack's buy fails and no bit is set.
		string said = play.Do("tap ReadyMenu/presentBtn", "wait 1", "tap PresentMenu/scrollingList/pack1/buyBtn", "wait 1", "screen");
		Assert.Contains("MessageBox/textDescription: Purchase failed.", said);
		Assert.Equal(0, P.presentInfo);
		play.Do("tap MessageBox/okBtn", "tap PresentMenu/backBtn", "wait 1");
		MenuSystem.Instance().ShowShopMenu();
		said = play.Do("wait 1", "tap ShopMenu/fish_pack/buyBtn", "wait 1", "screen");
		Assert.Contains("ShopMenu/fish_pack/textMoney: ￥6", said);
		Assert.Contains("Tips/text: Purchased failed.", said);
		StageButton().RequestUnlock();
		// A failed unlock stores nothing, and fish and coins are unchanged.
		Assert.Equal(0, PlayerPrefs.GetInt("StageAvailable3", 0));
		Assert.Equal(fish, P.GetFish());
		Assert.Equal(coins, P.GetCoins());
	}

	[Fact]
	public void PaidPurchasesGrant ()
	{
		Play play = new Play().ToHub();
		// With this flag set, purchases succeed within the same step.
		GoogleIAB.testPaid = true;
		int fish = P.GetFish(), coins = P.GetCoins();
		play.Do("tap ReadyMenu/presentBtn", "wait 1", "tap PresentMenu/scrollingList/pack1/buyBtn", "wait 1");
		Assert.Equal(2, P.presentInfo);
		// Pack 1 gives 50 fish, 50000 coins and two ITEM_3.
		Assert.Equal(fish + 50, P.GetFish());
		Assert.Equal(coins + 50000, P.GetCoins());
		Assert.Equal(2, Num("ITEM_3"));
		Assert.Contains("pack1/gotBtn", play.Screen());
		play.Do("tap MessageBox/okBtn", "tap PresentMenu/backBtn", "wait 1", "tap InfoMenu/coinsBtn", "wait 1", "tap CoinsPanel/bShop");
		play.Do("wait 1", "tap ShopMenu/fish_pack/buyBtn");
		// The fish pack adds 60 more fish, 110 in all.
		Assert.Equal(fish + 110, P.GetFish());
		StageButton().RequestUnlock();
		Assert.Equal(1, PlayerPrefs.GetInt("StageAvailable3", 0));
	}

	[Fact]
	public void EveryFifthHubOpensAPack ()
	{
		Play play = new Play();
		Database.Instance().tutorials = new int[8];
		play.ToHub();
		P.presentInfo = 1;
		ReadyMenu rm = MenuSystem.Instance().readyMenu;
		PresentMenu pm = MenuSystem.Instance().presentPanel;
		// ToHub was the first show, so these make four and the next one, the fifth, opens the
		// present menu.
		for (int i = 0; i < 3; i++)
			rm.ShowMenu();
		Assert.False(pm.gameObject.activeSelf);
		rm.ShowMenu();
		Assert.True(pm.gameObject.activeSelf);
		// The automatically opened menu starts past the claimed pack 0.
		Assert.NotEqual(0, pm.scrollingList.GetIndex());
		pm.HideMenu();
		P.presentInfo = 7;
		// With packs 0 to 2 claimed, five more visits open nothing, and the button counts the
		// three packs left.
		for (int i = 0; i < 5; i++)
			rm.ShowMenu();
		Assert.False(pm.gameObject.activeSelf);
		Assert.Contains("ReadyMenu/presentBtnNum/text: 3", play.Screen());
		P.presentInfo = 63;
		rm.UpdatePresentBtn();
		Assert.DoesNotContain("ReadyMenu/presentBtn", play.Screen());
	}
}
