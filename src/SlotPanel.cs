using System;
using UnityEngine;

/// <summary>
/// Shows what a slot machine spin (or a present) gave, one result at a time. times counts the
/// results still to show, the shown one included: dismissing a result with more to come runs
/// showNewItemFunc for the next one instead of closing. The panel's backBtn dismisses.
/// </summary>
public class SlotPanel : BasePanel
{
	public exSpriteFont textTitle;
	public exSpriteFont textName;
	public exSpriteFont textTimes;
	
	public int times;
	public bool isTenGacha;
	public Action showNewItemFunc;
	
	public virtual void ShowNewItem (ItemData itemData)
	{
		Show(Language.Get("NewItem", "Slot"), itemData.item.name);
	}
	
	public virtual void ShowNewCoins (int coins)
	{
		Show(Language.Get("Coins", "Slot"), "x" + coins.ToString("n0"));
	}
	
	public virtual void ShowNewFish (int fish)
	{
		Show(Language.Get("Fish", "Slot"), "x" + fish);
	}
	
	// The index is the ship's place in Database.ships.
	public virtual void ShowNewShip (int shipIndex)
	{
		Show(Language.Get("NewShip", "Slot"), Database.Instance().ships[shipIndex].name);
	}
	
	public virtual void ShowNewCat (WeaponType weapon)
	{
		Show(Language.Get("NewCat", "Slot"), Language.Get(WeaponManager.Instance().weapons[(int)weapon].name + "_Name", "Cats"));
	}
	
	void Show (string title, string name)
	{
		// Later results of a multi-spin replace the shown one in the open panel.
		if(!gameObject.activeSelf)
			ShowMenu();
		
		textTitle.text = title;
		textName.text = name;
		textTimes.gameObject.SetActive(isTenGacha);
		textTimes.text = "x" + times;
	}
	
	public override void HideMenu ()
	{
		if(times > 1 && showNewItemFunc != null)
		{
			times--;
			showNewItemFunc();
			return;
		}
		
		times = 0;
		isTenGacha = false;
		base.HideMenu ();
		
		// The slot tutorial's cat has been seen: the tutorial points at the way back.
		if(TutorialManager.Instance().InTutorial(TutorialStage.SlotCat))
			TutorialManager.Instance().curTutorial.NextStage();
	}
}
