/*
 * Base panel whose shop button opens the shop menu when released.
 */
using UnityEngine;

[System.Serializable]
public class RemoveAdsPanel : BasePanel {

	public CustomButton bShop;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		
		bShop.releaseFunc = MenuSystem.Instance().shopPanel.ShowMenu;
	}
}
