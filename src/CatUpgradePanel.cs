/*
 * Shows and performs level-ups for one cat weapon. ShowMenu records which WeaponType is open and
 * shows only that weapon's upgrade object. Upgrade spends coins and fish on a level-up, and
 * UpdateText redraws the next level, its cost and the button state.
 */
using UnityEngine;

public class CatUpgradePanel : BasePanel
{
	public exSpriteFont								textLevel;
	public exSpriteFont								textCoins;
	public exSpriteFont								textFish;
	public exSpriteFont								textName;
	public CustomButton								upgradeBtn;
	WeaponType										weapon;

	public override void Start ()
	{
		base.Start ();
		
		upgradeBtn.releaseFunc = Upgrade;
	}
	
	public virtual void ShowMenu (WeaponType _weapon)
	{
		base.ShowMenu ();
		
		WeaponManager wm = WeaponManager.Instance();
		weapon = _weapon;
		
		// The localized name key is the weapon's name followed by "_Name", looked up in the "Cats"
		// section.
		textName.text = Language.Get(wm.weapons[(int)weapon].name+"_Name", "Cats");
		
		//Reset
		for(int i = 0; i < wm.weapons.Length; i++)	wm.weapons[i].upgradeMenu.SetActive(false);
		
		//Show Upgrade Object
		wm.weapons[(int)weapon].upgradeMenu.SetActive(true);
		
		//Update Text
		UpdateText();
	}
	
	public virtual void Upgrade ()
	{
		Database		data = Database.Instance();
		WeaponManager	wm = WeaponManager.Instance();
		AudioManager	am = AudioManager.Instance();
		
		// Both prices are read before Levelup, so the deducted amounts and the analytics record
		// use the cost of the level being bought.
		int			coins = wm.weapons[(int)weapon].GetLevelupCost().coins;
		int			fish = wm.weapons[(int)weapon].GetLevelupCost().fish;
		
		// If either currency is short, the upgrade is rejected with an error sound and nothing is
		// spent.
		if(data.player.GetCoins() < coins || data.player.GetFish() < fish)
		{
			am.PlaySound(am.errorClip);
		}
		else
		{
			data.player.AddCoins(-coins);
			data.player.AddFish(-fish);
			wm.weapons[(int)weapon].Levelup();
			
		    if(wm.weapons[(int)weapon].level == wm.weapons[(int)weapon].maxLevel)
		    {
				am.PlaySound(am.upgradeMaxClip);
		    }
			else
			{
				am.PlaySound(am.upgradeClip);
        	}

			//Analytics
			Stats.Analytics.PurchaseUpgrade(weapon.ToString(), coins, fish);
			data.Save();
			UpdateText();
		}
	}
	
	public virtual void UpdateText ()
	{
		WeaponManager wm = WeaponManager.Instance();
		
		// At max level the cost labels are hidden and the button is disabled. Otherwise the label
		// shows the level to be reached, so level 3 shows "LV: 4".
		if(wm.weapons[(int)weapon].level == wm.weapons[(int)weapon].maxLevel)
		{
			textLevel.text = "LV: MAX";
			textCoins.gameObject.SetActive(false);
			textFish.gameObject.SetActive(false);
			((MenuButton)upgradeBtn.GetComponent(typeof(MenuButton))).SetEnabled(false);
		}
		else
		{
			textLevel.text = "LV: "+(wm.weapons[(int)weapon].level + 1).ToString();
			textCoins.gameObject.SetActive(true);
			textFish.gameObject.SetActive(true);
			textCoins.text = wm.weapons[(int)weapon].GetLevelupCost().coins.ToString("n0");
			textFish.text = wm.weapons[(int)weapon].GetLevelupCost().fish.ToString();
			((MenuButton)upgradeBtn.GetComponent(typeof(MenuButton))).SetEnabled(true);
		}
		
		// The shared info menu is redrawn too, because coins and fish may have changed.
		MenuSystem.Instance().infoMenu.UpdateText();
	}
}
