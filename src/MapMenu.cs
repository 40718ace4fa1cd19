/*
 * Map selection menu whose back button and back input both fade to the ready menu.
 */
using System;
using UnityEngine;

[Serializable]
public class MapMenu : GameMenu
{	
	AudioManager am;
	
	public MapSelect mapSelect;
	
	public CustomButton backBtn;
	
	public virtual void Awake ()
	{
		am = AudioManager.Instance();
	}
	
	public virtual void Start ()
	{	
		backBtn.releaseFunc = FadeToReadyMenu;
	}
	
	public override void ShowMenu ()
	{
		base.ShowMenu();
		
		// The back stack is cleared first so that only the fade to the ready menu stays registered
		// while this menu is shown.
		InputManager.Instance().ClearBackFunction();
		InputManager.Instance().AddBackFunction(FadeToReadyMenu);
	}
	
	public virtual void FadeToShipMenu ()
	{
		FadeTo(MenuSystem.Instance().shipsMenu);
	}
	
	public virtual void FadeToCatsMenu ()
	{
		FadeTo(MenuSystem.Instance().catsMenu);
	}
	
	public virtual void FadeToReadyMenu ()
	{
		FadeTo(MenuSystem.Instance().readyMenu);
	}
}
