/*
 * Main hub menu between runs. Start binds each button's release callback to a panel, a menu
 * transition or a helper. Each entry runs ShowMenu, which in order refreshes cat mood, runs
 * tutorial checks and registers the back action. It then shows discount, daily reward and present
 * prompts depending on MenuSystem.lastMenu and tutorial state, sets the ship buttons from tutorial
 * progress and refreshes the badge counts. Unlock tips for locked features show the required
 * mission index minus the current one.
 */
using System;
using UnityEngine;

[Serializable]
public class ReadyMenu : GameMenu
{
	public CustomButton catsBtn;
	public CustomButton shipsBtn;
	public CustomButton itemBtn;
	public CustomButton bagBtn;
	public CustomButton mapBtn;
	public CustomButton bLevel;
	public CustomButton leaderboardBtn;
	public CustomButton dailyMissionBtn;
	public CustomButton discountBtn;
	public CustomButton readyBtn;
	public CustomButton backBtn;
	public CustomButton synBtn;
	public CustomButton cheatBtn;
	public CustomButton subshipBtn;
	public CustomButton presentBtn;
	public CustomButton optionBtn;
	
	public CustomButton simpleCatSlotBtn;
	
	public GameObject liBaoObj;
	
	public CustomButton catsEmptyBtn;
	public CustomButton shipsEmptyBtn;
	public CustomButton itemEmptyBtn;
	
	public CatTeamBar catTeamBar;
	
	public ShipSelectBoard shipSelectBoard;
	
	public SkillPanel itemPanel;
	public BagPanel bagPanel;
	public ReadyPanel readyPanel;
	public MapPanel mapPanel;
	public MapPreview mapPreview;
	public DiscountPanel discountPanel;
	public DailyMissionPanel dailyMissionPanel;
	public SubshipMenu subshipMenu;
	public PresentMenu presentMenu;
	public OptionMenu optionMenu;
	
	public CatSlotMenu slotMenu;
	
	public GameObject sNewCat;
	public GameObject sNewShip;
	public GameObject sNewLevel;
	
	public UIButtonNum presentBtnNum;
	public UIButtonNum dailyMissionBtnNum;
	
	public GameObject bagBtnFlag;
	public GameObject bagBtnNew;
	
	/// <summary>
	/// Counts ShowMenu entries that reach the present check outside tutorials; it is reset to 0 in
	/// Awake and never saved, so the every-fifth cadence restarts with the object.
	/// </summary>
	private int showTimes;

	private AudioManager am;
	private Database data;
	private WeaponManager wm;

	public virtual void Awake ()
	{
		am = AudioManager.Instance();
		data = Database.Instance();
		wm = WeaponManager.Instance ();
		showTimes = 0;
	}

    /// <summary>
    /// Shows how many missions remain before cats unlock: required index 1 minus the current index,
    /// so current 0 shows 1.
    /// </summary>
    public virtual void ShowCatsUnlock()
    {
        int currentMissionIndex = MissionManager.Instance().curMissionIndex;
        int requireMissionIndex = 1;
        string text = Language.Get("UnlockTip", "Tip");
        MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"), string.Format(text, requireMissionIndex - currentMissionIndex));
    }

    /// <summary>
    /// Same tip for the cat slot with required index 3; current 1 shows 2.
    /// </summary>
    public virtual void ShowCatSlotUnlock()
    {
        int currentMissionIndex = MissionManager.Instance().curMissionIndex;
        int requireMissionIndex = 3;
        string text = Language.Get("UnlockTip", "Tip");
        MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"), string.Format(text, requireMissionIndex - currentMissionIndex));
    }

    /// <summary>
    /// Same tip for ships with required index 4.
    /// </summary>
    public virtual void ShowShipsUnlock()
    {
        int currentMissionIndex = MissionManager.Instance().curMissionIndex;
        int requireMissionIndex = 4;
        string text = Language.Get("UnlockTip", "Tip");
        MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"), string.Format(text, requireMissionIndex - currentMissionIndex));
    }

    /// <summary>
    /// Same tip for items with required index 7; current 5 shows 2.
    /// </summary>
    public virtual void ShowItemUnlock()
    {
        int currentMissionIndex = MissionManager.Instance().curMissionIndex;
        int requireMissionIndex = 7;
        string text = Language.Get("UnlockTip", "Tip");
        MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"), string.Format(text, requireMissionIndex - currentMissionIndex));
    }

	/// <summary>
	/// Method groups are bound here once, so the panel fields and singletons they refer to must
	/// exist before Start runs; the leaderboard button is hidden afterwards.
	/// </summary>
	public virtual void Start ()
	{	
		
		catsBtn.releaseFunc = SlideToCatMenu;
		bagBtn.releaseFunc = bagPanel.ShowMenu;
		readyBtn.releaseFunc = readyPanel.ShowMenu;
		backBtn.releaseFunc = FadeToTitleMenu;
		synBtn.releaseFunc = ConfigHelper.Instance().SynServer;
		optionBtn.releaseFunc = optionMenu.ShowMenu;
		discountBtn.releaseFunc = discountPanel.ShowMenu;
		bLevel.releaseFunc = ConfigHelper.Instance().CallRequestDialyLevel;
		dailyMissionBtn.releaseFunc = dailyMissionPanel.ShowMenu;
		leaderboardBtn.releaseFunc = ShowLeaderboard;
		subshipBtn.releaseFunc = subshipMenu.ShowMenu;
		presentBtn.releaseFunc = presentMenu.ShowMenu;
		
		shipSelectBoard.changedFunc = ScrollingChanged;
		
		cheatBtn.releaseFunc = Cheat;
		
		simpleCatSlotBtn.releaseFunc = SlideToCatsSlotMenu;

		leaderboardBtn.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Opposite sense to SlideToCatMenu: a nonzero tutorials[2] blocks the slide with an unlock
	/// tip, unless the SlotCat tutorial stage is active.
	/// </summary>
	public virtual void SlideToCatsSlotMenu()
	{
		int tutorialFrequence = Database.Instance().tutorials[2];
		
		if(tutorialFrequence != 0 &&
		   !TutorialManager.Instance().InTutorial(TutorialStage.SlotCat))
		{
			#region unlock required
			int currentMissionIndex = MissionManager.Instance().curMissionIndex;
			int requireMissionIndex = 3;
			string text = Language.Get("UnlockTip", "Tip");   
			MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"),
			                                     string.Format(text, requireMissionIndex - currentMissionIndex));
			#endregion
		}
		
		else
		{
			// The slot menu's back button is pointed back here before the slide, so leaving that
			// menu returns to this one.
			slotMenu.backBtn.releaseFunc = slotMenu.SlideToReadyMenu;
			SlideTo(slotMenu);
		}
	}
	
	public virtual void ShowLeaderboard()
	{
	}
	
	/// <summary>
	/// Adds 100 fish, 10000 exp and 100 stamina, marks ship index 1 as bought and saves before
	/// switching DebugMgr and logging the device id; data.ships needs at least two entries.
	/// </summary>
	public virtual void Cheat()
	{
		am.PlaySound(am.upgradeClip);
		data.AddFish (100);
		
		data.AddLevelExp (10000);
		data.AddStamina (100);
		
		data.ships [1].itemState = ItemState.Bought;
		data.Save ();
		
		DebugMgr.Switch();
		DebugMgr.Log("Deviceid: " + SystemInfo.deviceUniqueIdentifier.ToString());
	}

	/// <summary>
	/// Slides to the cats menu when tutorials[1] is zero or the UpgradeCat stage is active;
	/// otherwise shows the unlock tip with required index 1.
	/// </summary>
	public virtual void SlideToCatMenu ()
	{	
		if(Database.Instance().tutorials[1] == 0 ||
		   TutorialManager.Instance().InTutorial(TutorialStage.UpgradeCat))
		{
			SlideTo(MenuSystem.Instance().catsMenu);
		}
		
		else
		{
			#region unlock required

			int currentMissionIndex = MissionManager.Instance().curMissionIndex;
			int requireMissionIndex = 1;
			string text = Language.Get("UnlockTip", "Tip");   
			MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"), string.Format(text, requireMissionIndex - currentMissionIndex));
			
			#endregion
		}
	}

	public override void HideMenu ()
	{
		base.HideMenu ();
	}

	public virtual void ShowRating()
	{
		Database data = Database.Instance();
		MessageManager msgManager = MessageManager.Instance();
		
		UnityEngine.Debug.Log("Show rating");
	}

	/// <summary>
	/// Called from ShowMenu so the board's change callback points here before shipSelectBoard.Show
	/// runs.
	/// </summary>
	void Init()
	{
		shipSelectBoard.changedFunc = ScrollingChanged;
	}
	
	/// <summary>
	/// Runs from Sliding or SwitchTo while MenuSystem.lastMenu still names the menu that was left,
	/// and that value picks the discount and rating branch below.
	/// </summary>
	public override void ShowMenu ()
	{	
		Database.Instance().UpdateCatsMood();
		TutorialManager tutorial = TutorialManager.Instance();
		
		// The else-if chain stops at the first check that returns true, so later checks are not
		// called in that case.
		if(tutorial.CheckTutorialGift());
		else if(tutorial.CheckTutorialDeparture());
		else if(tutorial.CheckTutorialUpgradeCat());
		else if(tutorial.CheckTutorialFeedCat());
		else if(tutorial.CheckTutorialUpgradeShip());
		else if(tutorial.CheckTutorialSlotCat());
		else if (tutorial.CheckTutorialItem())
		{
		}
		
		base.ShowMenu ();
		
		// Clearing before adding leaves a single back action, the fade to the title menu.
		InputManager.Instance().ClearBackFunction();
		InputManager.Instance().AddBackFunction(FadeToTitleMenu);
		
		MenuSystem.Instance().menuBackground.SetStonesActive(false);
		Init();
		
		if(MenuSystem.Instance().lastMenu != MenuSystem.Instance().titleMenu &&
           MenuSystem.Instance().lastMenu != MenuSystem.Instance().readyMenu &&
           !TutorialManager.Instance().InTutorial())
        {
            if (Stats.Analytics.ShowAds(Stats.ECBLocation._MAINMENU_SPLASH_SCREEN) || (Stats.Analytics.adsOn && UnityEngine.Random.value < 0.3f))
            {
            }
		}
		
		if(MenuSystem.Instance().lastMenu == MenuSystem.Instance().titleMenu &&
		   !TutorialManager.Instance().InTutorial())
		{
		}
		
		if(MenuSystem.Instance().lastMenu == MenuSystem.Instance().readyMenu &&
		   !TutorialManager.Instance().InTutorial())
		{
			// The discount panel opens by itself only when the discount button is not active in
			// the hierarchy.
			if(!discountBtn.gameObject.activeInHierarchy)
				discountPanel.ShowMenu();

			ShowRating();
		}
		
			if (!TutorialManager.Instance().InTutorial())
			{
				// A positive local check triggers a date-time request through DailyRewardManager.
				if (DailyRewardManager.Instance().LocalCheckDailReward())
				{
					if (Stats.Analytics.DEBUG)
						UnityEngine.Debug.Log("check daily reward");
					
					DailyRewardManager.Instance().RequestDateTime();
				}
				
				PresentMenu presentMenu = MenuSystem.Instance().presentPanel;
				
				// With fewer than 3 presents got, every fifth such entry opens a random present:
				// at showTimes 5, 10 and 15 it opens, and at other values it does not.
				if (presentMenu.GetPresentGotNum() < 3)
				{
					showTimes++;
					if (showTimes % 5 == 0)
						presentMenu.ShowMenuWithRandom();
				}
			
			}
		
		// With tutorials[3] done or the UpgradeShip stage active, the empty placeholder stops
		// taking clicks and the real ships button shows; otherwise the real ships button is hidden.
		if (Database.Instance().tutorials[3] == 0 ||
		    TutorialManager.Instance().InTutorial(TutorialStage.UpgradeShip))
		{
		    shipsEmptyBtn.gameObject.collider.enabled = false;
		    shipsBtn.gameObject.SetActive(true);
		}
		else
			shipsBtn.gameObject.SetActive(false);
		
		if (Database.Instance().tutorials[5] == 0)
		{
		}
		
		// Init has already rebound changedFunc, so board changes reach ScrollingChanged.
		shipSelectBoard.Show();
		
		UpdateAllButtons();
	}

	public virtual void UpdateAllButtons ()
	{
		UpdatePresentBtn();
		UpdateDailyMissionBtn();
		UpdateBagBtn();
	}
	
	public virtual void FadeToTitleMenu()
	{
		FadeTo(MenuSystem.Instance().titleMenu);
	}
	
	/// <summary>
	/// _index selects an entry in data.ships. The ready button needs that ship bought, and the
	/// subship button also needs player level 3 or higher, so a bought ship at level 2 shows only
	/// the ready button.
	/// </summary>
	public virtual void ScrollingChanged (int _index)
	{
		if (data.ships [_index].itemState == ItemState.Bought)
			readyBtn.gameObject.SetActive (true);
		else
			readyBtn.gameObject.SetActive (false);

		if (data.ships [_index].itemState == ItemState.Bought &&
		    Database.Instance ().GetPlayerLevel () >= 3)
			subshipBtn.gameObject.SetActive (true);

		else
			subshipBtn.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// The badge is updated even at zero, and then the whole button is hidden when there are no
	/// presents.
	/// </summary>
	public virtual void UpdatePresentBtn ()
	{
		int presentNum = presentMenu.GetPresentNum();
		presentBtnNum.ShowWithNum(presentNum);
		
		if(presentNum == 0)
			presentBtn.gameObject.SetActive(false);
		
		else
			presentBtn.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Scans every player item. Any isNew item shows the new marker, and any Fossil whose count
	/// reaches redeemNum and whose itemID is not yet owned shows the redeem flag.
	/// </summary>
	public virtual void UpdateBagBtn ()
	{
		bool isNewItem = false;
		bool redeemItem = false;
		
		for (int i = 0; i < Database.Instance().player.itemsData.Count; i ++)
		{
			if (Database.Instance().player.itemsData[i].isNew)
				isNewItem = true;
			
			if (Database.Instance().player.itemsData[i].type == ItemType.Fossil &&
			    Database.Instance().player.itemsData[i].num >= Database.Instance().player.itemsData[i].redeemNum &&
			    !Database.Instance().ItemIsOwned (Database.Instance().player.itemsData[i].itemID))
				redeemItem = true;
		}
		
		if (isNewItem)
			bagBtnNew.SetActive (true);

		else
			bagBtnNew.SetActive (false);
		
		if (redeemItem)
			bagBtnFlag.SetActive (true);

		else
			bagBtnFlag.SetActive (false);
	}
	
	/// <summary>
	/// If any reward tier has its ap threshold reached and is not cleared, the badge shows a text
	/// label. Otherwise it shows the missions not yet clear, so 5 missions with 2 clear shows 3.
	/// </summary>
	public virtual void UpdateDailyMissionBtn ()
	{
		bool dailyMissionBtnEnabled = false;
		
		int ap = DailyMissionManager.Instance().GetActionPoint();
		
		for (int i = 0; i < DailyMissionManager.Instance().dailyMissionRewardConfig.configData.Length; i ++)
		{
			if (ap >= DailyMissionManager.Instance().dailyMissionRewardConfig.configData[i].ap &&
			    !DailyMissionManager.Instance().dailyMissionRewardConfig.configData[i].IsClear())
				dailyMissionBtnEnabled = true;
		}

		if (dailyMissionBtnEnabled)
        {
			dailyMissionBtnNum.ShowWithText("领取");
        }
		
		else
		{
			int remaining = DailyMissionManager.Instance().missionList.Length;
			
			for (int i = 0; i < DailyMissionManager.Instance().missionList.Length; i ++)
			{
				if (DailyMissionManager.Instance().missionList[i].IsClear())
					remaining --;
			}
			
			dailyMissionBtnNum.ShowWithNum(remaining);
		}
	}
}
