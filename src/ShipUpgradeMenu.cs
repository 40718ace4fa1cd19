/*
 * Upgrades one ship by one level, paid in one of two ways depending on how the panel was opened.
 * ShowMenu takes the current ship at its coin and fish price; ShowMenuWithItemID takes the ship
 * named by a bag blueprint, at the price of one such blueprint. Both set ship and blueprint before
 * UpdateText, so one of them must run before Upgrade, and a non-null blueprint selects the
 * blueprint price. Upgrade checks the price, takes it, levels the ship, saves and redraws.
 */
using UnityEngine;

/// <summary>
/// Upgrades a ship one level: the current ship for its coins and fish (ShowMenu), or the ship of a
/// blueprint from the bag for one blueprint (ShowMenuWithItemID).
/// </summary>
public class ShipUpgradeMenu : BasePanel
{
	public exSpriteFont textName;
	public exSpriteFont textLevel;
	public exSpriteFont textCoins;
	public exSpriteFont textFish;
	public CustomButton upgradeBtn;
	
	ShipData ship;
	Item blueprint;
	
	public override void Start ()
	{
		base.Start();
		upgradeBtn.releaseFunc = Upgrade;
	}
	
	public override void ShowMenu ()
	{
		// Cleared so that a panel last opened with a blueprint charges coins and fish again
		// instead of a blueprint.
		blueprint = null;
		ship = Database.Instance().GetCurShip();
		base.ShowMenu();
		UpdateText();
	}
	
	public virtual void ShowMenuWithItemID (string itemID)
	{
		Database data = Database.Instance();
		blueprint = data.GetItemData(itemID).item;
		ship = data.GetShipByID(blueprint.shipID);
		base.ShowMenu();
		UpdateText();
	}
	
	// Nothing is taken unless the whole price can be paid.
	public virtual void Upgrade ()
	{
		Database data = Database.Instance();
		AudioManager am = AudioManager.Instance();
		
		if(blueprint != null)
		{
			if(!data.CanUpgradeShipWithBlueprint(blueprint.itemID))
			{
				am.PlaySound(am.errorClip);
				return;
			}
			ItemManager.Instance().DeleteMultiItemsFromBag(blueprint, 1);
		}
		else
		{
			LevelupCost cost = ship.GetLevelupCost();
			if(ship.itemState != ItemState.Bought || ship.level >= ship.maxLevel ||
			   data.player.GetCoins() < cost.coins || data.player.GetFish() < cost.fish)
			{
				am.PlaySound(am.errorClip);
				return;
			}
			data.player.AddCoins(-cost.coins);
			data.player.AddFish(-cost.fish);
		}
		
		ship.Levelup();
		
		if(ship.level == ship.maxLevel)
			am.PlaySound(am.upgradeMaxClip);
		else
			am.PlaySound(am.upgradeClip);
		
		data.Save();
		UpdateText();
	}
	
	public virtual void UpdateText ()
	{
		textName.text = ship.name;
		
		// At the top level there is no price, so the price texts and the button stay hidden until
		// a lower-level ship reopens the panel.
		if(ship.level >= ship.maxLevel)
		{
			textLevel.text = "LV: MAX";
			textCoins.gameObject.SetActive(false);
			textFish.gameObject.SetActive(false);
			upgradeBtn.gameObject.SetActive(false);
			return;
		}
		
		// Shows the level an upgrade reaches: a ship at level 2 of 5 reads "LV: 3".
		textLevel.text = "LV: " + (ship.level + 1);
		textCoins.gameObject.SetActive(true);
		upgradeBtn.gameObject.SetActive(true);
		
		if(blueprint != null)
		{
			textCoins.text = blueprint.name + " x" + ItemManager.Instance().GetItemNumInBag(blueprint);
			textFish.gameObject.SetActive(false);
		}
		else
		{
			textCoins.text = ship.GetLevelupCost().coins.ToString("n0");
			textFish.text = ship.GetLevelupCost().fish.ToString();
			textFish.gameObject.SetActive(true);
		}
	}
	
	// The result screen's upgrade counts follow what was spent here.
	public override void HideMenu ()
	{
		base.HideMenu();
		
		ResultMenu resultMenu = MenuSystem.Instance().resultMenu;
		if(resultMenu.gameObject.activeInHierarchy)
			resultMenu.UpdateLevelUpTimes();
	}
}
