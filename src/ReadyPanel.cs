/*
 * Runs the panel shown before a level starts. ShowMenu slides the panel in and calls UpdateLevel,
 * which loads the current stage's level, its mission and its ship and cat configs. The play button
 * goes through CheckSkills, which charges for the level's items, then GoToGame, which checks the
 * cat count and hands the level and team to the game. Scrolling the list refreshes either this
 * normal level or the daily panel. HideMenu tweens the panel up to y 1200 and calls Hide by name
 * when the tween completes.
 */
using UnityEngine;
using System.Collections;
using UniParseJSON;

[System.Serializable]
public class ReadyPanel : BasePanel
{
	/// <summary>
	/// The team shown here is the one GoToGame passes to the game.
	/// </summary>
	public CatTeamBar catTeamBar;
	public CatSelectBar catSelectBar;
	public GameObject missionBoard;
	public ScrollingBlockList scrollingList;
	public DailyLevelPanel dailyLevelPanel;
	public CustomButton playBtn;
	public exSpriteFont textMission;
	public exSpriteFont textReward;
	public GameObject missionIcon;
	
	public MissionBoard missionInfo;
	
	/// <summary>
	/// Set by UpdateLevel from the current stage index. GoToGame sends it to EnemyManager.
	/// </summary>
	public Level curLevel;
	
	// daily
	public CustomButton dailyBtn;
    public UISubshipIcon subshipIcon;
    
    public override void Start()
    {
    	base.Start();
    	
		var pos = missionBoard.transform.localPosition;
		pos.z = -0.01f;
		missionBoard.transform.localPosition = pos;
    	playBtn.releaseFunc = CheckSkills;
    	dailyBtn.releaseFunc = ShowDailyPanel;
        scrollingList.afterSetIndexFunc = AfterScrolling;
        // When the cat select bar hides, the subship icon is refreshed for the current ship.
        catSelectBar.afterHideFunc = () => subshipIcon.ShowSubship(Database.Instance().GetCurShip());
    }
    
    public virtual void CheckSkills()
    {
    	// This is a local copy of the balance, passed by reference so the second check sees what
    	// the first one took. The player's coins are only reduced in PrepareItem.
    	int coins = Database.Instance().player.GetCoins();
    	bool enough = CheckItem("ITEM_3", ref coins);
    	if (enough == true)
    		enough = CheckItem("ITEM_2", ref coins);

    	// For example, with 100 coins, ITEM_3 at 60 and ITEM_2 at 50, both needed: 40 coins are
    	// left after ITEM_3, and -10 after ITEM_2, so the error message is shown instead.
    	if (enough == true)
    	{
    		// ITEM_2 is checked against the coins left after ITEM_3, so both are paid for.
    		PrepareItem("ITEM_3");
    		PrepareItem("ITEM_2");
    		GoToGame();
    	}
    	else
    	{
    		am.PlaySound(am.errorClip);
    		MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"), Language.Get("Insufficient coins.", "Menu"), MenuSystem.Instance().infoMenu.coinsPanel.ShowMenu);
    		MessageManager.Instance().SetYNDisplay(Language.Get("GET NOW", "Menu"), Language.Get("I SEE", "Menu"));
    	}
    	
    	
    }
    
    public virtual void GoToGame()
    {
    	{
    		AudioManager audioManager = AudioManager.Instance();
			WeaponManager weaponManager = WeaponManager.Instance();
			MessageManager messageManager = MessageManager.Instance();
			Database data = Database.Instance();
			
    		// The game starts only if the owned cat count reaches the current ship's cat count.
    		// Otherwise the message offers a jump to the slot menu.
    		if (weaponManager.GetCatCount() < data.GetCurShip().cats)
			{
			    audioManager.PlaySound(audioManager.errorClip);
			    messageManager.AddMessage(Language.Get("Message", "Menu"), Language.Get("NotEnoughCat", "Tip"), MenuSystem.Instance().catsMenu.SlideToSlotMenu);
				messageManager.SetYNDisplay(Language.Get("GotoSlot", "Menu"), Language.Get("I SEE", "Menu"));
			}
			else
			{
				// The level is loaded again right before play, so the configs match the current
				// stage even if the scroll list showed the daily level.
				UpdateLevel();
				EnemyManager.Instance().SetupCurLevel(curLevel);
	    		GameManager.Instance().SetupTeam(catTeamBar.catTeam);
	    		GameManager.Instance().SlideToPlay();
			}
    		
    	}
    }
    
    public override void ShowMenu()
    {
    	EnemyManager enemyManager = EnemyManager.Instance();
		Database data = Database.Instance();
		WeaponManager weaponManager = WeaponManager.Instance();
		
    	this.gameObject.SetActive(true);
    	
    	UpdateLevel();
    	
    	// The panel is activated first, so the tween in ShowReadyPanel runs on an active object.
    	ShowReadyPanel();
    	
    	// Tutorial
    	if (TutorialManager.Instance().CheckTutorialSelectNewCat() == true)
    	{

    	}
    	
    	if (TutorialManager.Instance().InTutorial(TutorialStage.Departure))
			TutorialManager.Instance().curTutorial.NextStage();
    	
    	InputManager.Instance().AddBackFunction(HideMenu);
        
        // Update Mission
		UpdateMissionText();
		// ~Update Mission
		
		var pos = missionBoard.transform.localPosition;
		pos.z = -0.01f;
		missionBoard.transform.localPosition = pos;
    }
    
    private void ShowReadyPanel()
    {
    	iTween.MoveTo(this.gameObject, iTween.Hash("islocal",true, "y",0, "time",0.3f, "easetype",iTween.EaseType.easeInOutQuad));
        if (bgFade != null)
            bgFade.Hide();
        // Any earlier fade is hidden before a new one is made 5 units behind the panel, so only
        // one fade stays visible.
        bgFade = cc.ShowFade(this.transform.position.z + 5);
        am.PlaySound(am.menuPull);
    }
    
    private void ShowDailyPanel()
    {
    	// Asks for the daily level and hides this panel.
    	ConfigHelper.Instance().CallRequestDialyLevel();
    	this.HideMenu();
    }
    
    private void UpdateLevel()
    {
    	EnemyManager enemyManager = EnemyManager.Instance();
		Database data = Database.Instance();
		WeaponManager weaponManager = WeaponManager.Instance();
		
    	// The level comes from the enemy manager's list at the player's current stage index.
    	curLevel = enemyManager.levels[Database.Instance().GetCurStageIndex()];
    	
    	MissionManager.Instance().LoadMission(curLevel);
    	
    	string shipInfo = curLevel.GetShipInfo();
    	string catInfo = curLevel.GetCatInfo();
    	
    	Hashtable retHash = null;
    	
    	// SHIP CONFIG
    	if (shipInfo != string.Empty)
    	{
    		// A ship JSON in the level takes priority. Otherwise the hash holds a single entry
    		// that maps the current ship's id to its level.
    		retHash = (Hashtable)JSONHelper.JsonDecode(shipInfo);
    	}
    	else// Database config
    	{
    		retHash = new Hashtable();
    		retHash.Add(data.player.curShip.ToString(), data.GetCurShip().GetLevel());
    	}
    	GameManager.Instance().SetupShipConfig(retHash);

    	// CAT CONFIG
    	// can edit team bar
    	CatTeam team = null;
    	if (catInfo != string.Empty)
    	{
    		// A cat JSON in the level fixes the team. Each key is parsed as a WeaponType name, so
    		// a key that is not an enum name makes Enum.Parse throw. The team bar is locked so the
    		// player can't change the team.
    		retHash = (Hashtable)JSONHelper.JsonDecode(catInfo);
    		ShipData curShip = data.GetShipByID(GameManager.Instance().GetCurShipID());
    		
    		team = new CatTeam();
			team.weapons = new WeaponType[retHash.Count];
			
			int count = 0;
			foreach (DictionaryEntry pair in retHash)
			{
				team.weapons[count] = (WeaponType)System.Enum.Parse(typeof(WeaponType), (string)pair.Key);
				++count;
			}
			
			for (int i = count; i < team.weapons.Length; ++i)
				team.weapons[i] = WeaponType.None;
				
    		catTeamBar.SetLock(true);
    	}
    	else
    	{
    		retHash = new Hashtable();
    		team = Database.Instance().GetCurTeam();
    		catTeamBar.SetLock(false);
    		// Otherwise the player's saved team is used and the bar stays editable. Each non-None
    		// slot maps the weapon name to its level, looked up by enum value. Two slots with the
    		// same weapon would make Hashtable.Add throw.
    		for (int i = 0; i < team.weapons.Length; ++i)
	    	{
	    		if (team.weapons[i] != WeaponType.None)
	    			retHash.Add(team.weapons[i].ToString(), weaponManager.weapons[(int)team.weapons[i]].GetLevel());
	    	}
    	}
    	
		GameManager.Instance().SetupCatConfig(retHash);
		catTeamBar.UpdateTeam(team);
		
		InputManager.Instance().AddBackFunction(HideMenu);
		
		// Update Mission
		UpdateMissionText();
		// ~Update Mission
		
		var pos = missionBoard.transform.localPosition;
		pos.z = -0.01f;
		missionBoard.transform.localPosition = pos;
		
		// The subship icon shows only from player level 3 upward.
		if (data.GetPlayerLevel() < 3)
			subshipIcon.gameObject.SetActive(false);
		else
		{
            subshipIcon.gameObject.SetActive(true);
            subshipIcon.ShowSubship(data.GetCurShip());
		}
    }
    
    public virtual void UpdateMissionText()
    {
    	textMission.text = MissionManager.Instance().GetCurMissionDescription();
    	// For example, a mission worth 50 exp shows as "+50" followed by the translated EXP word.
    	textReward.text = string.Format("+{0} {1}", MissionManager.Instance().GetCurMission().exp, Language.Get("EXP", "Menu"));
    	
    	// The old icon is destroyed before the new one is made, so repeated updates keep a single
    	// icon.
    	if (missionIcon != null)
    		Destroy(missionIcon);
    		
    	GameObject preview = MissionManager.Instance().GetCurMissionIcon();
    	if (preview != null)
    	{
    		missionIcon = (GameObject)Instantiate(preview);
    		missionIcon.transform.localScale = new Vector3(1.3f, 1.3f, 1);
    		missionIcon.transform.parent = textMission.transform.parent;
    		missionIcon.transform.localPosition = new Vector3(-378, 83, -0.01f);
    	}
    }
    
    public override void HideMenu()
    {
    	// The panel slides to y 1200 in 0.3 seconds. Hide then deactivates it when the tween
    	// completes.
    	iTween.MoveTo(this.gameObject, iTween.Hash("islocal",true, "y",1200, "time",0.3f, "easetype",iTween.EaseType.easeInOutQuad, "oncompletetarget",gameObject, "oncomplete","Hide"));
    	am.PlaySound(am.menuPush);
        if (bgFade != null)
            bgFade.Hide();
    	
    	InputManager.Instance().RemoveBackFunction(HideMenu);
    }
    
    public virtual void Hide()
    {
    	this.gameObject.SetActive(false);
    }
    
    public virtual void HideImmediately()
    {
		// Gives the same end state as HideMenu, without the tween or the sound.
		var pos = transform.localPosition;
		pos.y = 1200;
		transform.localPosition = pos;
		
        if (bgFade != null)
            bgFade.Hide();
        this.gameObject.SetActive(false);
		
		InputManager.Instance().RemoveBackFunction(HideMenu);
    }
    
    // Credit
    private bool CheckItem(string _itemID, ref int _coins)
    {
    	ItemManager im = ItemManager.Instance();
    	Database database = Database.Instance();
    	ItemData idata = database.GetItemData(_itemID);
    	
    	// True when the level does not use the item, one is already in the bag, or the coins left
    	// cover its price, which is then taken from them.
    	if (im.itemsUsedInLevel.Contains(idata.item) && im.GetItemNumInBag(idata.item) == 0)
    		_coins -= idata.item.coins;
    	// For example, 100 coins and a price of 60 leave 40 and return true. Later checks then
    	// start from 40.
    	return _coins >= 0;
    }
    
    private void PrepareItem(string _itemID)
    {
    	ItemManager im = ItemManager.Instance();
    	Database database = Database.Instance();
    	ItemData idata = database.GetItemData(_itemID);
    	
    	// This is the same condition as CheckItem, plus a check against the player's real balance.
    	// A true result deducts the price and puts one item in the bag.
    	if (im.itemsUsedInLevel.Contains(idata.item) && im.GetItemNumInBag(idata.item) == 0	&& database.player.GetCoins() >= idata.item.coins)
    	{
    		database.AddCoins(-idata.item.coins);
    		im.AddItemToBag(idata.item);
    	}
    }
    
    private void AfterScrolling()
    {
        int index = scrollingList.GetIndex();
    	
    	switch(index)
    	{
    	    // Index 0 is the normal level and index 1 is the daily level. Any other index changes
    	    // nothing.
    	    case 0:
    	        // normal
				UpdateLevel();
    	        UpdateMissionText();
    	        break;
    	        
    	    case 1:
    	        // daily level
    	        dailyLevelPanel.UpdateLevel();
    	        dailyLevelPanel.UpdateInfo();
    	        break;
    	}
    }
}
