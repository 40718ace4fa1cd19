/*
 * Runs one store purchase. SetProduct copies the type, name and product ID out of a product table
 * and keeps the table for its extra keys. RequestDeal subscribes to the store's static success and
 * failure events and starts the purchase, and each handler unsubscribes before acting. A success
 * is consumed so the product can be bought again, then Deliver grants it by type; a failure plays
 * the error sound and shows a message.
 */
using System;
using System.Collections;
using UnityEngine;
using Prime31;

/// <summary>
/// One purchase through the store: SetProduct names the product and what it grants, RequestDeal
/// asks the store, and only a paid answer grants it.
/// </summary>
public class ShopIAPItem
{
	public string type;
	public string productName;
	public string productID;
	
	Hashtable product;
	
	public virtual void SetProduct (Hashtable _product)
	{
		product = _product;
		type = (string)_product["type"];
		productName = (string)_product["productname"];
		productID = (string)_product["productid"];
	}
	
	public virtual void RequestDeal ()
	{
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIAB.purchaseProduct(productID);
	}
	
	void EndDeal ()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}
	
	void purchaseSucceededEvent (GooglePurchase purchase)
	{
		// The events are shared by every pending purchase, so a success for another product is
		// ignored here.
		if (purchase.productId != productID)
			return;
		
		EndDeal();
		GoogleIAB.consumeProduct(purchase.productId);
		Debug.Log(productName + " is bought !");
		Deliver();
	}
	
	void purchaseFailedEvent (string error)
	{
		EndDeal();
		Debug.Log("purchaseFailedEvent: " + error);
		
		AudioManager am = AudioManager.Instance();
		am.PlaySound(am.errorClip);
		MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"), Language.Get("Purchase failed.", "Menu"));
	}
	
	void Deliver ()
	{
		// A type not listed here grants nothing.
		switch (type)
		{
			case "iapunlocklevel":
				// MapButon reads this key to unlock the stage.
				PlayerPrefs.SetInt("StageAvailable" + Convert.ToInt32(product["level"]), 1);
				PlayerPrefs.Save();
				break;
				
			case "crazyslot":
				MenuSystem.Instance().catSlotMenu.PerformCrazySlot();
				break;
				
			case "specialpack":
				MenuSystem.Instance().presentPanel.PresentGot(Convert.ToInt32(product["index"]));
				break;
				
			case "dailyreward":
				ItemManager.Instance().AddItemToBag(Database.Instance().GetItemData((string)product["item"]).item);
				break;
		}
	}
}
