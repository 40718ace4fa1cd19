using UnityEngine;

/// <summary>
/// Offers a special pack of the present menu at its store price.
/// </summary>
[System.Serializable]
public class DiscountPanel : BasePanel
{
	public CustomButton buyBtn;
	public int packIndex = 1;
	
	public override void Start ()
	{
		base.Start();
		
		buyBtn.releaseFunc = Buy;
	}
	
	public virtual void Buy ()
	{
		HideMenu();
		ShopManager.Instance().BuySpecialPack(packIndex);
	}
}
