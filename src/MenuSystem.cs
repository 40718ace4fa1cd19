using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds every menu and panel of the game, the current and last full-screen menu, and runs queued
/// menu actions one after another.
/// </summary>
public class MenuSystem : MonoBehaviour {
	public TitleMenu titleMenu;
	public ReadyMenu readyMenu;
	public CatsMenu catsMenu;
	public CatSlotMenu catSlotMenu;
	public ShipsMenu shipsMenu;
	public ShipUpgradeMenu shipUpgradeMenu;
	public CountDownMenu countDownMenu;
	public ResultMenu resultMenu;
	public InGameUI inGameUI;
	public MenuBackground menuBackground;
	public InfoMenu infoMenu;
	
	public ShopMenu shopPanel;
	public BagPanel bagPanel;
	public DailyLevelPanel levelPanel;
	public SharePanel sharePanel;
	public PresentMenu presentPanel;
	public SlotPanel slotPanel;
	
	[HideInInspector]
	public GameMenu curMenu;
	[HideInInspector]
	public GameMenu lastMenu;
	// True while a menu slides the camera to another; blocks other transitions.
	[HideInInspector]
	public bool isSliding;
	
	public Queue<Func<bool>> actionList = new Queue<Func<bool>>();
	
	static MenuSystem instance;
	
	public static MenuSystem Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(MenuSystem)) as MenuSystem;
		return instance;
	}
	
	/// <summary>
	/// Runs the queued actions in order, each once the menus have stopped sliding. An action that
	/// returns false stops the rest.
	/// </summary>
	public virtual IEnumerator PerformActions () {
		// The actions run on this object, so they go on after the menu that queued them is hidden.
		StartCoroutine(RunActions());
		
		yield break;
	}
	
	IEnumerator RunActions () {
		while(actionList.Count > 0)
		{
			while(isSliding)
				yield return null;
			
			Func<bool> action = actionList.Dequeue();
			
			if(!action())
				actionList.Clear();
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Sent by name from dialogs (the cats' remove-ads tip).
	/// </summary>
	public virtual void ShowShopMenu () {
		shopPanel.ShowMenu();
	}
}
