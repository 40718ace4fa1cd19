using UnityEngine;
using System.Collections;

/// <summary>
/// The cats menu: the list of the cats (slotList), the chosen cat's upgrade panel and the way to
/// the slot machine.
/// </summary>
public class CatsMenu : GameMenu
{
	public CustomButton backBtn;
	public CustomButton slotBtn;
	public CatMenuSlotList slotList;
	public CatUpgradePanel upgradePanel;
	
	public virtual void Start ()
	{
		backBtn.releaseFunc = BackToReadyMenu;
		slotBtn.releaseFunc = SlideToSlotMenu;
	}
	
	public override void ShowMenu ()
	{
		base.ShowMenu();
		
		InputManager.Instance().ClearBackFunction();
		InputManager.Instance().AddBackFunction(BackToReadyMenu);
		
		slotList.UpdateList();
		StartCoroutine(ShowCurCat());
	}
	
	// The menu opens on an owned cat: the one last shown, else the first. It waits a frame for the
	// controller's Start, which sets its index to 0.
	IEnumerator ShowCurCat ()
	{
		yield return null;
		
		CatsMenuController controller = slotList.controller;
		for(int i = 0; i < slotList.catsInfoList.Length && !slotList.catsInfoList[controller.curIndex].HasBought(); i++)
			controller.curIndex = i;
		controller.UpdateList();
	}
	
	// The upgrade panel goes with the menu.
	public override void HideMenu ()
	{
		base.HideMenu();
		
		if(upgradePanel.gameObject.activeSelf)
			upgradePanel.HideMenu();
	}
	
	public virtual void BackToReadyMenu ()
	{
		SlideTo(MenuSystem.Instance().readyMenu);
	}
	
	// A cat just won: its entry is redrawn and the list opens on it.
	public virtual void SetCat (WeaponType weapon)
	{
		slotList.UpdateList();
		slotList.controller.curIndex = (int)weapon;
		
		if(gameObject.activeInHierarchy)
			slotList.controller.UpdateList();
	}
	
	public virtual void UnlockCat (WeaponType weapon)
	{
		slotList.UpdateList();
	}
	
	// Also offered by the ready panel when the team lacks cats: the slide starts from the menu shown.
	public virtual void SlideToSlotMenu ()
	{
		MenuSystem ms = MenuSystem.Instance();
		ReadyPanel readyPanel = ms.readyMenu.readyPanel;
		
		if(readyPanel.gameObject.activeSelf)
			readyPanel.HideImmediately();
		
		ms.catSlotMenu.backBtn.releaseFunc = ms.catSlotMenu.SlideToCatsMenu;
		ms.curMenu.SlideTo(ms.catSlotMenu);
	}
}
