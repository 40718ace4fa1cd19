/*
 * Purchase dialog for one ship. ShowMenu takes a ShipInfo, shows the ship's name, description and
 * price, and freezes the ship board's scrolling list until HideMenu restores it. Buy needs enough
 * owned cats, then enough coins and fish. It deducts both, adds them to the player's spend totals,
 * marks the ship bought, selects it on the board and saves. UpdateText also refreshes the base
 * menu's totals.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipBuyMenu : MonoBehaviour {
	public CustomButton						backBtn;
	public BGFade							bgFade;
	public CameraController					cc;
	public AudioManager						am;
	public exSpriteFont						expText;
	public exSpriteFont 					fishText;
	public exSpriteFont						descriptionText;
	public exSpriteFont						nameText;
	Database								data;
	
	public CustomButton						buyBtn;
	public ShipData							ship;
	public ShipInfo							shipInfo;
	public ShipBoard 						shipBoard;

	public BaseMenu							baseMenu;

	public GameObject						infoBar;
    
    public Tips                             tips;
    
    WeaponManager       				    wm;

	public virtual void Start () {
		backBtn.releaseFunc = HideMenu;
		buyBtn.releaseFunc = Buy;
	}
	
	public virtual void Awake () {
		data = Database.Instance();
        wm = WeaponManager.Instance();
	}
	
	public virtual void Buy () {
        // The cat count is checked first, so a player short of cats gets the tip even when they
        // could afford the ship.
        if(wm.GetCatCount() < ship.cats)
        {
            am.PlaySound(am.errorClip);
            tips.ShowMenu("You need get " + ship.cats + " cats first !");
        }
        else
        {
    		int coins = ship.coins;
    		int fish = ship.fish;
    		
    		if(data.player.GetCoins() < coins || data.player.GetFish() < fish)
    		{
    			am.PlaySound(am.errorClip);
    		}
    		else
    		{
    			data.player.AddCoins(-coins);
    			data.player.AddFish(-fish);
                
                // The spend totals grow by the same amounts that were deducted.
                data.player.fishSpend += fish;
                data.player.expSpend += coins;
                
                am.PlaySound(am.upgradeClip);
    			ship.itemState = ItemState.Bought;
    			// The dialog closes before SelectShip, so the board's list is enabled again when
    			// the new ship is selected.
    			HideMenu();
    			
    			shipBoard.SelectShip();
    			
                data.Save();
                
                // Refreshes the prices and, through baseMenu.UpdateText, the menu's coin and fish
                // counters.
                UpdateText();
                
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("Ship", ship.name);
                Stats.Analytics.LogEvent("Buy", param);
            }
        }
	}
	
	public virtual void UpdateText () {
		expText.text = ship.coins.ToString("n0");
		fishText.text = ship.fish.ToString();
		baseMenu.UpdateText();
	}
	
	public virtual void ShowMenu (ShipInfo _shipInfo) {
	    gameObject.SetActive(true);		    
	    // The board's list is disabled while the dialog is open, and HideMenu enables it again.
	    shipBoard.list.enabled = false;   

		// The info bar is set to one unit less z than this dialog in world space. HideMenu later
		// resets its local z to 0.
		float z = transform.position.z - 1; 
		infoBar.transform.position = new Vector3(infoBar.transform.position.x, infoBar.transform.position.y, z);
		
		//Update Ship
		shipInfo = _shipInfo;
		// ship must be set before UpdateText, which reads its prices.
		ship = _shipInfo.shipData; 
		
		UpdateText();
		
		nameText.text = ship.name;
		descriptionText.text = ship.description;
		
		am.PlaySound(am.menuPull);
		bgFade = cc.ShowFade(transform.position.z + 5);
		transform.localScale = new  Vector3(0.8f, transform.localScale.y, transform.localScale.z);
		transform.localScale = new  Vector3(transform.localScale.x, 0.8f, transform.localScale.z);
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.easeOutBack));
		Stats.Analytics.LogEvent("ShipBuyMenu");
		InputManager.Instance().AddBackFunction(HideMenu);
	}
	
	public virtual void HideMenu () {
	    shipBoard.list.enabled = true;
	    
		int z = 0; 
		infoBar.transform.localPosition = new Vector3(infoBar.transform.localPosition.x, infoBar.transform.localPosition.y, z);
		
		am.PlaySound(am.menuPush);
		if(bgFade != null) bgFade.Hide();
		InputManager.Instance().RemoveBackFunction(HideMenu);
		gameObject.SetActive(false);
	}
}
