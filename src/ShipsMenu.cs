using UnityEngine;

/// <summary>
/// The ships screen: the ship board and the upgrade of the ship chosen on it.
/// </summary>
public class ShipsMenu : GameMenu
{
	public CustomButton backBtn;
	public CustomButton upgradeBtn;
	public ShipBoard shipBoard;
	public ShipUpgradeMenu shipUpgradeMenu;
	
	public virtual void Start ()
	{
		backBtn.releaseFunc = FadeToReadyMenu;
		upgradeBtn.releaseFunc = shipUpgradeMenu.ShowMenu;
	}
	
	public override void ShowMenu ()
	{
		base.ShowMenu();
		
		InputManager.Instance().ClearBackFunction();
		InputManager.Instance().AddBackFunction(FadeToReadyMenu);
		
		shipBoard.RefreshShips();
	}
	
	public virtual void FadeToReadyMenu ()
	{
		FadeTo(MenuSystem.Instance().readyMenu);
	}
}
