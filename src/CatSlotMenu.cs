/*
 * Runs a cat slot-machine menu with three spin modes: a coin spin, a fish spin, and a ten-round
 * spin whose request goes to the shop manager. ShowMenu refreshes the price labels. It also reads
 * a PlayerPrefs timestamp to decide whether the coin spin is free, and activates one of two
 * machine objects based on the current language. Each spin path charges or confirms first, then
 * starts the active machine with a mode number, stores that mode in slotType and sets stage to 1.
 * GetCat then draws a prize from that mode's weighted table, grants it, saves, and resets stage to
 * 0 so the back button can leave the menu again.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CatSlotMenu : GameMenu {
	public CustomButton backBtn;
	public CustomButton normalSlotBtn;
	public CustomButton advanceSlotBtn;
	public CustomButton crazySlotBtn;
	public CustomButton freeSlotBtn;
	/// <summary>
	/// Coin price of the normal spin. UpdateAdvanceSlot rewrites it to 3000 each time it runs, so a
	/// different Inspector value only lasts until the first refresh.
	/// </summary>
	public int normalCoins=3000;
	/// <summary>
	/// Fish price of the advance spin. UpdateAdvanceSlot rewrites it to 15 on every refresh, and
	/// every branch there uses 15.
	/// </summary>
	public int advanceFish=15;
	
	public exSpriteFont tNormalFish;
	public exSpriteFont tAdvanceFish;
	public exSprite uiFish;
	
	/// <summary>
	/// Rebuilt from scratch on each normal or fish spin. The normal spin holds every weapon; the
	/// fish spin holds a narrower set chosen by cat count.
	/// </summary>
	private List<Weapon> slotWeapons;
	AudioManager am;
	public SlotPanel slotPanel;
	/// <summary>
	/// 1 from the moment a spin starts until GetCat runs, otherwise 0. SlideToCatsMenu refuses to
	/// leave the menu while it is non-zero.
	/// </summary>
	private int stage;
	public CatSlotMachine slotMachine;
	public CatSlotMachineChina slotMachineChina;


	public GameObject normalBtnInfo;

	public exSpriteFont normalFreeText;

	/// <summary>
	/// Mode of the current spin: 0 for normal, 1 for fish, 2 for the ten-round spin. It is set when
	/// a spin starts and read by GetCat to pick the prize table.
	/// </summary>
	public int slotType;

	public GameObject advanceFX;

	public exSpriteFont textFree;

	/// <summary>
	/// Level given to any cat won in GetCat. NormalSlot, AdvanceSlot and RequestCrazySlot all set
	/// it to 0 before a spin.
	/// </summary>
	public int catLevel=3;

	private Database data;

	/// <summary>
	/// Set by ShowMenu from the stored timestamp and cleared again as soon as the free spin is
	/// used.
	/// </summary>
	bool canFreeNormalSlot = false;
	public virtual void Awake()
	{
		// Cached so the insufficient-funds paths can play the error clip.
		am = AudioManager.Instance();
	}

	// Use this for initialization
	public virtual void Start () {
		crazySlotBtn.gameObject.SetActive(true);
		// The free button is hidden here and given no release handler, so only the three other
		// buttons start spins.
		freeSlotBtn.gameObject.SetActive(false);

		normalSlotBtn.releaseFunc = NormalSlot;
		advanceSlotBtn.releaseFunc = AdvanceSlot;
		crazySlotBtn.releaseFunc = CrazySlot;
		
		slotWeapons = new List<Weapon>();
	}

	
	/// <summary>
	/// Only queues a confirmation dialog; confirming it calls RequestCrazySlot. The cat counts
	/// computed above are not used in the dialog.
	/// </summary>
	public virtual void CrazySlot()
	{
		WeaponManager weaponManager = WeaponManager.Instance();
		int catCount = weaponManager.GetCatCount();
		int restCatCount = weaponManager.weapons.Length - catCount;

		string msg = Language.Get("CrazySlotTip", "Tip");
		MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"),msg,RequestCrazySlot);
	}
	
	public virtual void RequestCrazySlot()
	{
		catLevel = 0;
		ShopManager.Instance().CrazySlotCat();
				
	}


	public virtual void NormalSlot()
	{
		// The paid path asks for confirmation and shows the coin price. The free path spins at
		// once without a dialog.
		if (!canFreeNormalSlot) 
		{
			string msg = System.String.Format(Language.Get("NormalSlotTipCoin", "Tip"), normalCoins);
			MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"),msg,UseCoinsToNormalSlot);
		} 
		else
		{
			UseCoinsToNormalSlot();
		}
		// Runs right after the dialog is queued, so catLevel is already 0 by the time the player
		// confirms.
		catLevel = 0;
	}
	
	public virtual void AdvanceSlot()
	{
		WeaponManager weaponManager = WeaponManager.Instance();
		int catCount = weaponManager.GetCatCount();
		int restCatCount = weaponManager.weapons.Length - catCount;

		// During the SlotCat tutorial the dialog is skipped, and ConfirmAdcanceSlot also skips the
		// fish payment.
		if(TutorialManager.Instance().InTutorial(TutorialStage.SlotCat))
		{
			ConfirmAdcanceSlot();
		}
		else
		{
			string msg = string.Format(Language.Get("AdvanceSlotTipFish", "Tip"), advanceFish);
			MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"),msg,ConfirmAdcanceSlot);
		}
		catLevel = 0;
	}

	public virtual void UpdateAdvanceSlot()
	{
		WeaponManager weaponManager = WeaponManager.Instance();
		int catCount = weaponManager.GetCatCount();
		int restCatCount = weaponManager.weapons.Length - catCount;
	
		advanceFish = 15;
		normalCoins = 3000;

		// In the tutorial the fish price label and icon are swapped for the "free" text, matching
		// the unpaid spin.
		if (TutorialManager.Instance().InTutorial (TutorialStage.SlotCat)) {
			textFree.gameObject.SetActive (true);
			tAdvanceFish.gameObject.SetActive (false);
			uiFish.gameObject.SetActive (false);
		} 
		else 
		{
			textFree.gameObject.SetActive (false);
			tAdvanceFish.gameObject.SetActive (true);
			uiFish.gameObject.SetActive (true);

		}

		// --- IOM_SlotCatUpdate ---
		if(catCount == 3)
		{
			advanceFish=15;
		}
		else
		{
			if(restCatCount == 0)
			{
				advanceFish=15;
				advanceFX.SetActive(true);
				advanceSlotBtn.gameObject.SetActive(true);
			}
			else
			{
				if(restCatCount>3)
					advanceFish=15;
				else
					advanceFish=15;
				
				advanceFX.SetActive(true);
			}
			tAdvanceFish.text = string.Format("x{0}", advanceFish.ToString());
		}
		// --- End of IOM_SlotCatUpdate---
		
		tNormalFish.text = string.Format("x{0}",normalCoins.ToString());
	}

	public override void ShowMenu()
	{
		// Refreshes the labels before the base class shows the menu, so they are current on the
		// first visible frame.
		UpdateAdvanceSlot();

		base.ShowMenu();
		
		// Clearing first makes SlideToCatsMenu the only back handler while this menu is open.
		InputManager.Instance().ClearBackFunction();
		InputManager.Instance().AddBackFunction(SlideToCatsMenu);


		// Every SlotCat call in this class makes the same language check, so the machine started
		// is always the one made visible here.
		if(Language.CurrentLanguage() == LanguageCode.ZH)
		{
			slotMachine.gameObject.SetActive(false);
			slotMachineChina.gameObject.SetActive(true);
		}
		else
		{
			slotMachine.gameObject.SetActive(true);
			slotMachineChina.gameObject.SetActive(false);
		}

		// SignT holds the minutes elapsed since a fixed reference moment at the last free spin.
		// The spin is free once more than 60*22 = 1320 minutes have passed. Example: stored
		// 1000000, now 1001400, difference 1400 > 1320, so it is free.
		if (PlayerPrefs.HasKey ("SignT")) 
		{
			string tn1 = PlayerPrefs.GetString ("SignT");
			float time = UnityScript.Lang.UnityBuiltins.parseFloat (tn1);
			System.DateTime nowTime = System.DateTime.UtcNow;
			System.DateTime zeroTime = new System.DateTime (2014, 11, 1);
			System.TimeSpan span = nowTime - zeroTime;
			Debug.Log ("TTTTTTTTTTT:" + span.TotalMinutes.ToString ());
			if (span.TotalMinutes - time > 60*22) 
			{
				normalBtnInfo.SetActive(false);
				normalFreeText.gameObject.SetActive(true);
				canFreeNormalSlot = true;
			} 
			else
			{
				normalBtnInfo.SetActive(true);
				normalFreeText.gameObject.SetActive(false);
				canFreeNormalSlot = false;
			}
		} 
		else 
		{
			normalBtnInfo.SetActive(true);
			normalFreeText.gameObject.SetActive(false);
			canFreeNormalSlot = false;
		}
		
	}
	
	public virtual void UseCoinsToNormalSlot()
	{
		// A paid spin checks the balance first. If coins are short, it plays the error clip,
		// offers the shop in a dialog, and returns before charging or spinning.
		if (!canFreeNormalSlot)
		{
			if(Database.Instance().player.GetCoins() < normalCoins)
			{
				am.PlaySound(am.errorClip);
				MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"),Language.Get("Insufficient coins." , "Menu"),MenuSystem.Instance().shopPanel.ShowMenu);
				MessageManager.Instance().SetYNDisplay(Language.Get("GET NOW" , "Menu"),Language.Get("I SEE" , "Menu"));
				return;
			}
			Database.Instance().AddCoins(-normalCoins);
		}
		else 
		{
			// Records the current minute count so the next free spin is 22 hours away.
			// PlayerPrefs.Save writes it out immediately.
			System.DateTime nowTime = System.DateTime.UtcNow;
			System.DateTime zeroTime = new System.DateTime (2014, 11, 1);
			System.TimeSpan span = nowTime - zeroTime;
			float time = (float)span.TotalMinutes;
			PlayerPrefs.SetString ("SignT", time.ToString ());
			PlayerPrefs.Save();
			
			normalBtnInfo.SetActive(true);
			normalFreeText.gameObject.SetActive(false);
			canFreeNormalSlot = false;
		}
		ConfirmNormalSlot ();
	}

	public virtual void ConfirmNormalSlot()
	{
		// Logs normalCoins whether the spin was paid or free.
		Stats.Analytics.LogEventCount("SpendFish", normalCoins, "Item","SlotNormal");
		DataAnalytics.Instance().AddEvent(new Boo.Lang.Hash(){{"Event","SlotCat"},{"Item","SlotNormal"}});

		WeaponManager weaponManager = WeaponManager.Instance();
		// Cleared before refilling so repeated spins do not stack duplicate weapons.
		slotWeapons.Clear();
		for (int i = 0; i < weaponManager.weapons.Length; i++) 
		{
			slotWeapons.Add (weaponManager.weapons[i]);
		}

		if(Language.CurrentLanguage() == LanguageCode.ZH )
		{
			
			slotMachineChina.SlotCat (0);
		}
		else
		{
			
			slotMachine.SlotCat (0);
		}
		slotType = 0;
		stage = 1;

	}
	
	public virtual void PerformAdvanceSlot()
	{
		// Refreshes advanceFish and the labels before reading the cat count below.
		UpdateAdvanceSlot ();
		WeaponManager weaponManager = WeaponManager.Instance();
		int catCount = weaponManager.GetCatCount();

		slotWeapons.Clear();

		// With exactly three cats, the list is four fixed weapon indexes. Otherwise it holds every
		// weapon not yet Bought.
		if(catCount == 3)
		{
			slotWeapons.Add(weaponManager.weapons[0]);
			slotWeapons.Add(weaponManager.weapons[2]);
			slotWeapons.Add(weaponManager.weapons[7]);
			slotWeapons.Add(weaponManager.weapons[8]);
		}
		else
		{
			for (int i = 0; i < weaponManager.weapons.Length; i++) {
				if (weaponManager.weapons [i].itemState != ItemState.Bought) {
						slotWeapons.Add (weaponManager.weapons [i]);
				}
			}	
		}

		if(Language.CurrentLanguage() == LanguageCode.ZH)
		{
			slotMachineChina.SlotCat (1);
		}
		else
		{
			slotMachine.SlotCat (1);
		}
		slotType = 1;
		stage = 1;

		// The tutorial step is advanced and marked finished only after the spin has started.
		if(TutorialManager.Instance().InTutorial(TutorialStage.SlotCat))
		{
			TutorialManager.Instance().curTutorial.NextStage();
			TutorialManager.Instance().curTutorial.SaveFinish();
		}
	}
	public virtual void ConfirmAdcanceSlot()
	{
		// Outside the tutorial this checks and deducts fish and logs the spend. Inside the
		// tutorial the spin costs nothing.
		if(!TutorialManager.Instance().InTutorial(TutorialStage.SlotCat))
		{
			if(Database.Instance().player.GetFish() < advanceFish)
			{
				am.PlaySound(am.errorClip);
				MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"),Language.Get("Insufficient fish." , "Menu"),MenuSystem.Instance().shopPanel.ShowMenu);
				MessageManager.Instance().SetYNDisplay(Language.Get("GET NOW" , "Menu"),Language.Get("I SEE" , "Menu"));
				return;
			}
			Database.Instance().AddFish(-advanceFish);
			Stats.Analytics.LogEventCount("SpendFish", advanceFish, "Item","SlotAdvance");
			
			if(DataAnalytics.Instance() != null)
				DataAnalytics.Instance().AddEvent(new Boo.Lang.Hash(){{"Event","SlotCat"},{"Item","SlotAdvance"}});
		}
		
		PerformAdvanceSlot();
	}

	public virtual void PerformCrazySlot()
	{

		// Eleven rounds. GetCat treats the round where times equals 1 as the guaranteed prize.
		slotPanel.times = 11;
		if(Language.CurrentLanguage() == LanguageCode.ZH)
		{
			slotMachineChina.SlotCat (2);
		}
		else
		{
			slotMachine.SlotCat (2);
		}
		slotType = 2;
		stage = 1;
	}
	
	public virtual void GetCat()
	{	
		// Reset first so the back button works again even if prize handling returns early.
		stage = 0;
		string[] gacha = null;
		
		WeaponManager weaponManager = WeaponManager.Instance();

		string _itemID = null;
		ItemData itemData = null;

		
		int total = 0;
		int rand = 0;
		int sum = 0;

		// Registers this method as the slot panel's callback for the next prize display.
		slotPanel.showNewItemFunc = GetCat;

		if(slotType == 0)
		{
			// Each entry's weight is the amount added to the running total. Entries 3 to 14 weigh
			// 2. Every other entry adds (int)(total + 6.3f), and since total is already whole this is
			// exactly 6, so the fraction never builds up. Total: 12*2 + 12*6 = 96, so ITEM_100
			// wins for rand 0-5 and ITEM_300 for rand 6-7.
			gacha = new string[] {"ITEM_100","ITEM_101","ITEM_102","ITEM_300","ITEM_301","ITEM_302","ITEM_303","ITEM_304",							
								"ITEM_305","ITEM_306","ITEM_307","ITEM_308","ITEM_309","ITEM_310","ITEM_311",
								"ITEM_200","ITEM_201","ITEM_202","ITEM_203","ITEM_ICON","ITEM_0","ITEM_1","ITEM_2","ITEM_3"};
			for(int i=0;i<gacha.Length;i++)
			{
				if (i>=3&& i<=14) total+=2;
				else total=(int)(total+6.3f);
			}

			rand = UnityEngine.Random.Range(0, total);
			Debug.Log(rand);

			for(int i=0;i<gacha.Length;i++)
			{
				if (i>=3&& i<=14) sum+=2;
				else sum=(int)(sum+6.3f);
				if(sum>rand)
				{					
					_itemID = gacha[i];
					break;
				}
			}
			
			// Of the entries listed here, ITEM_ICON pays 5000 coins and the rest go straight into
			// the bag.
			if(_itemID == "ITEM_ICON" || 
			   _itemID == "ITEM_100" || 
			   _itemID == "ITEM_101" || 
			   _itemID == "ITEM_102" || 
			   _itemID == "ITEM_0" || 
			   _itemID == "ITEM_1" || 
			   _itemID == "ITEM_2" || 
			   _itemID == "ITEM_3") //getitem
			{
				if(_itemID != "ITEM_ICON")
				{
					itemData = Database.Instance().GetItemData(_itemID);
					slotPanel.ShowNewItem(itemData);
					ItemManager.Instance().AddItemToBag(itemData.item);
					Database.Instance().Save();
				}
				else
				{
					slotPanel.ShowNewCoins(5000);
					Database.Instance().AddCoins(5000);
					Database.Instance().Save();
				}
			}
			else
			{
				// Entries 300-311 and 200-203 land here. Only Fossil or Blueprint item types are
				// shown and bagged in this branch.
				itemData = Database.Instance().GetItemData(_itemID);
				if(itemData.item.type == ItemType.Fossil)
				{
					slotPanel.ShowNewItem(itemData);
					ItemManager.Instance().AddItemToBag(itemData.item);
					Database.Instance().Save();
				}					
				else if(itemData.item.type == ItemType.Blueprint)
				{
					slotPanel.ShowNewItem(itemData);
					ItemManager.Instance().AddItemToBag(itemData.item);
					Database.Instance().Save();
				}
			}
		}
		else if(slotType == 1)
		{
			gacha = new string[] {"ITEM_300","ITEM_301","ITEM_302","ITEM_303","ITEM_304",							
								"ITEM_305","ITEM_306","ITEM_307","ITEM_308","ITEM_309",
								"ITEM_310","ITEM_311","ITEM_204","ITEM_205","ITEM_FISH","ITEM_NEWCAT","ITEM_BLACKSHIP"};

			// The last two entries weigh 5 and the other fifteen weigh 6, for a total of 100.
			// Cumulative sums put ITEM_FISH (index 14) at rand 84-89, ITEM_NEWCAT at 90-94 and
			// ITEM_BLACKSHIP at 95-99.
			for(int i=0;i<gacha.Length;i++)
			{
				if (i==gacha.Length-2 || i==gacha.Length-1)total+=5;
				else   total+=6;
			}
			
			rand = UnityEngine.Random.Range(0, total);
			Debug.Log(rand);
		
			
			// Picks the first entry whose running sum exceeds rand. Since Random.Range with ints
			// excludes the maximum, rand is below total and some entry always matches.
			for(int i=0;i<gacha.Length;i++)
			{
				if (i==gacha.Length-2 || i==gacha.Length-1)sum+=5;
				else   sum+=6;
				if(sum>rand)
				{					
					_itemID = gacha[i];
					break;
				}
			}

			//新手教學
			if(TutorialManager.Instance().curTutorial == TutorialManager.Instance().flows[(int)TutorialStage.SlotCat])
			{
				_itemID = "ITEM_NEWCAT";
			}

			if(_itemID == "ITEM_FISH" || 
			   _itemID == "ITEM_NEWCAT" || 
			   _itemID == "ITEM_BLACKSHIP" ||
			   _itemID == "ITEM_0"  ||
			   _itemID == "ITEM_1") //getitem
			{
				if(_itemID == "ITEM_FISH")
				{
					slotPanel.ShowNewFish(25);
					Database.Instance().AddFish(25);
					Database.Instance().Save();
				}
				else if(_itemID=="ITEM_0" || _itemID == "ITEM_1")
				{
					itemData = Database.Instance().GetItemData(_itemID);
					slotPanel.ShowNewItem(itemData);
					ItemManager.Instance().AddItemToBag(itemData.item);
					Database.Instance().Save();
				}
				else if(_itemID == "ITEM_BLACKSHIP")
				{
					// The ship prize maps to ITEM_204. If that is already owned, the player gets
					// 12 fish instead.
					_itemID="ITEM_204";
					if(Database.Instance().ItemIsOwned(_itemID))
					{
						slotPanel.ShowNewFish(12);
						Database.Instance().AddFish(12);
						Database.Instance().Save();
					}
					else
					{
						itemData = Database.Instance().GetItemData(_itemID);
						slotPanel.ShowNewShip(4);
						Database.Instance().ShipUnlock(itemData.item.shipID);
						Database.Instance().Save();
					}
				}
				else if(_itemID == "ITEM_NEWCAT")
				{

					//新手教學
					if(TutorialManager.Instance().curTutorial == TutorialManager.Instance().flows[(int)TutorialStage.SlotCat])
					{
						// The tutorial cat is one of these four, chosen uniformly because Range(0,
						// 4) returns 0 to 3.
						string[] newcat= new string[]{"ITEM_300","ITEM_301","ITEM_303","ITEM_305"};
						
						rand = UnityEngine.Random.Range(0, 4);
						_itemID = newcat[rand];
						itemData = Database.Instance().GetItemData(_itemID);
						slotPanel.ShowNewCat(itemData.item.catType);
						// The weapons array is indexed by catType. The won cat gets catLevel, is
						// marked Bought and flagged as new, and the cats menu is pointed at it.
						WeaponManager.Instance().weapons[(int)itemData.item.catType].SetLevel(catLevel);
						WeaponManager.Instance().weapons[(int)itemData.item.catType].itemState = ItemState.Bought;
						WeaponManager.Instance().weapons[(int)itemData.item.catType].newGet = 1;
						MenuSystem.Instance().catsMenu.SetCat(itemData.item.catType);

						Database.Instance().Save();
					}
					else
					{
						// Range(0, 12) returns 0-11, a uniform pick among the first twelve table
						// entries, the ITEM_3xx cats. An owned cat becomes 12 fish.
						rand = UnityEngine.Random.Range(0, 12);
						_itemID = gacha[rand];

						if(Database.Instance().ItemIsOwned(_itemID))
						{
							slotPanel.ShowNewFish(12);
							Database.Instance().AddFish(12);
							Database.Instance().Save();
						}
						else
						{
							itemData = Database.Instance().GetItemData(_itemID);
							slotPanel.ShowNewCat(itemData.item.catType);
							WeaponManager.Instance().weapons[(int)itemData.item.catType].SetLevel(catLevel);
							WeaponManager.Instance().weapons[(int)itemData.item.catType].itemState = ItemState.Bought;
							WeaponManager.Instance().weapons[(int)itemData.item.catType].newGet = 1;
							MenuSystem.Instance().catsMenu.SetCat(itemData.item.catType);
							
							Database.Instance().Save();
						}
					}
				}
			}
			else
			{
				itemData = Database.Instance().GetItemData(_itemID);
				if(itemData.item.type == ItemType.Fossil)
				{
					slotPanel.ShowNewItem(itemData);
					ItemManager.Instance().AddItemToBag(itemData.item);
					Database.Instance().Save();
				}					
				else if(itemData.item.type == ItemType.Blueprint)
				{
					slotPanel.ShowNewItem(itemData);
					ItemManager.Instance().AddItemToBag(itemData.item);
					Database.Instance().Save();
				}
			}
		}
		else if(slotType == 2)
		{
			// Marks the panel as running the ten-round mode.
			slotPanel.isTenGacha = true;
			gacha = new string[] {"ITEM_300","ITEM_301","ITEM_302","ITEM_303","ITEM_304",							
								"ITEM_305","ITEM_306","ITEM_307","ITEM_308","ITEM_309",
								"ITEM_310","ITEM_311","ITEM_204","ITEM_205","ITEM_FISH","ITEM_0","ITEM_1","ITEM_NEWCAT","ITEM_BLACKSHIP"};
			
			// On the guaranteed round, the ship is granted if unowned. Otherwise the first unowned
			// cat among the first twelve entries is granted, scanned in order. If none is left,
			// the player gets 12 fish.
			if(slotPanel.times == 1)
			{
				_itemID= "ITEM_204";
				if(Database.Instance().ItemIsOwned(_itemID))
				{
					bool found = false;
					for(int i=0;i<12;i++)
					{
						
						if(!Database.Instance().ItemIsOwned(gacha[i]))
						{							
							_itemID = gacha[i];			
							found = true;
							break;
						}					
					}

					if(found == true)
					{
						itemData = Database.Instance().GetItemData(_itemID);
						slotPanel.ShowNewCat(itemData.item.catType);
						WeaponManager.Instance().weapons[(int)itemData.item.catType].SetLevel(catLevel);
						WeaponManager.Instance().weapons[(int)itemData.item.catType].itemState = ItemState.Bought;
						WeaponManager.Instance().weapons[(int)itemData.item.catType].newGet = 1;
						MenuSystem.Instance().catsMenu.SetCat(itemData.item.catType);
						
						Database.Instance().Save();
					}
					else
					{
						slotPanel.ShowNewFish(12);
						Database.Instance().AddFish(12);
						Database.Instance().Save();
					}
					
				}
				else
				{
					itemData = Database.Instance().GetItemData(_itemID);
					slotPanel.ShowNewShip(4);
					Database.Instance().ShipUnlock(itemData.item.shipID);
					Database.Instance().Save();
				}
			}
			else
			{
				//測試獲得品項機率
				for(int i=0;i<gacha.Length;i++)
				{
					// (int)(total + 5.3f) adds exactly 5, so every one of the 19 entries weighs 5
					// and the total is 95. The two branches only look different.
					if (i==gacha.Length-2 || i==gacha.Length-1)total+=5;
					else   total=(int)(total+5.3f);
				}
				
				rand = UnityEngine.Random.Range(0, total);
				Debug.Log(rand);
				
				// Same cumulative walk as the other tables: with 19 entries of weight 5, entry i
				// wins for rand 5*i to 5*i+4.
				for(int i=0;i<gacha.Length;i++)
				{
					if (i==gacha.Length-2 || i==gacha.Length-1)sum+=5;
					else   sum=(int)(sum+5.3f);
					if(sum>rand)
					{					
						_itemID = gacha[i];
						break;
					}
				}												
				
				if(_itemID == "ITEM_FISH" || 
				   _itemID == "ITEM_NEWCAT" || 
				   _itemID == "ITEM_BLACKSHIP" ||
				   _itemID == "ITEM_0" ||
				   _itemID == "ITEM_1" ) //getitem
				{
					if(_itemID == "ITEM_FISH")
					{
						slotPanel.ShowNewFish(25);
						Database.Instance().AddFish(25);
						Database.Instance().Save();
					}
					else if(_itemID == "ITEM_0" || _itemID == "ITEM_1")
					{
						itemData = Database.Instance().GetItemData(_itemID);
						slotPanel.ShowNewItem(itemData);
						ItemManager.Instance().AddItemToBag(itemData.item);
						Database.Instance().Save();
					}
					else if(_itemID == "ITEM_BLACKSHIP")
					{
						_itemID="ITEM_204";
						if(Database.Instance().ItemIsOwned(_itemID))
						{
							slotPanel.ShowNewFish(12);
							Database.Instance().AddFish(12);
							Database.Instance().Save();
						}
						else
						{
							itemData = Database.Instance().GetItemData(_itemID);
							slotPanel.ShowNewShip(4);
							Database.Instance().ShipUnlock(itemData.item.shipID);
							Database.Instance().Save();
						}
					}
					else if(_itemID == "ITEM_NEWCAT")
					{
						// Uniform pick among the first twelve entries. An owned cat is converted
						// to 12 fish.
						rand = UnityEngine.Random.Range(0, 12);
						_itemID = gacha[rand];
						
						if(Database.Instance().ItemIsOwned(_itemID))
						{
							slotPanel.ShowNewFish(12);
							Database.Instance().AddFish(12);
							Database.Instance().Save();
						}
						else
						{
							itemData = Database.Instance().GetItemData(_itemID);
							slotPanel.ShowNewCat(itemData.item.catType);
							WeaponManager.Instance().weapons[(int)itemData.item.catType].SetLevel(catLevel);
							WeaponManager.Instance().weapons[(int)itemData.item.catType].itemState = ItemState.Bought;
							WeaponManager.Instance().weapons[(int)itemData.item.catType].newGet = 1;
							MenuSystem.Instance().catsMenu.SetCat(itemData.item.catType);
							
							Database.Instance().Save();
						}
					}
				}
				else
				{
					// Cat and ITEM_20x entries land here. Only Fossil or Blueprint item types are
					// shown and bagged in this branch.
					itemData = Database.Instance().GetItemData(_itemID);
					if(itemData.item.type == ItemType.Fossil)
					{
						slotPanel.ShowNewItem(itemData);
						ItemManager.Instance().AddItemToBag(itemData.item);
						Database.Instance().Save();
					}					
					else if(itemData.item.type == ItemType.Blueprint)
					{
						slotPanel.ShowNewItem(itemData);
						ItemManager.Instance().AddItemToBag(itemData.item);
						Database.Instance().Save();
					}
				}
			}
			
		}

		// Afterwards, prices and labels are refreshed for the new cat count, the daily mission is
		// checked, and the save runs again.
		UpdateAdvanceSlot();
		DailyMissionManager.Instance().DailyMissionCheck_GetCat();
		Database.Instance().Save();
	}
	
	public virtual void SlideToReadyMenu()
	{
		SlideTo(MenuSystem.Instance().readyMenu);
	}
	
	public virtual void SlideToCatsMenu()
	{
		// While a spin is unfinished, a back press only re-registers this handler, so the menu
		// stays open and the next press is checked again.
		if(stage != 0)
		{
			InputManager.Instance().ClearBackFunction();
			InputManager.Instance().AddBackFunction(SlideToCatsMenu);
		}
		else
			SlideTo(MenuSystem.Instance().catsMenu);			
	}
}
