using UnityEngine;
using Boo.Lang;

/// <summary>
/// Sells the products bought outside the shop menu (the crazy slot, the special packs of the
/// present menu) through ShopIAPItem.
/// </summary>
public class ShopManager : MonoBehaviour
{
	static ShopManager instance;
	
	public string crazySlotProduct = "crazy_slot";
	public string specialPackProduct = "special_pack_{0}";
	
	public static ShopManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(ShopManager)) as ShopManager;
		return instance;
	}
	
	public virtual void CrazySlotCat ()
	{
		var data = new Hash();
		data.Add("type", "crazyslot");
		data.Add("productname", "CrazySlot");
		data.Add("productid", crazySlotProduct);
		
		ShopIAPItem iap = new ShopIAPItem();
		iap.SetProduct(data);
		iap.RequestDeal();
	}
	
	public virtual void BuySpecialPack (int _packIndex)
	{
		var data = new Hash();
		data.Add("type", "specialpack");
		data.Add("index", _packIndex);
		data.Add("productname", "SpecialPack" + _packIndex);
		data.Add("productid", string.Format(specialPackProduct, _packIndex));
		
		ShopIAPItem iap = new ShopIAPItem();
		iap.SetProduct(data);
		iap.RequestDeal();
	}
}
