using UnityEngine;

/// <summary>
/// Offered when coins run short: its button leads to the shop.
/// </summary>
[System.Serializable]
public class CoinsPanel : BasePanel
{
	public CustomButton bShop;
	
	public override void Start ()
	{
		base.Start();
		
		bShop.releaseFunc = ShowShop;
	}
	
	public virtual void ShowShop ()
	{
		HideMenu();
		MenuSystem.Instance().shopPanel.ShowMenu();
	}
}
