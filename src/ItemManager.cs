using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bag: Database.player.itemsData holds one entry per item ID, with its count in num.
/// </summary>
public class ItemManager : MonoBehaviour
{
	static ItemManager instance;
	
	// Items the current stage uses (Database items, from GetItemData(id).item).
	public List<Item> itemsUsedInLevel = new List<Item>();
	
	public static ItemManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(ItemManager)) as ItemManager;
		return instance;
	}
	
	public virtual void AddItemToBag (Item _item, int _num = 1)
	{
		Item bagItem = GetItemInBag(_item.itemID);
		
		if(bagItem == null)
		{
			bagItem = _item.Copy();
			bagItem.num = 0;
			Database.Instance().player.itemsData.Add(bagItem);
		}
		
		bagItem.num += _num;
		bagItem.isNew = true;
		Database.Instance().Save();
	}
	
	public virtual int GetItemNumInBag (Item _item)
	{
		Item bagItem = GetItemInBag(_item.itemID);
		
		if(bagItem == null)
			return 0;
		
		return bagItem.num;
	}
	
	/// <summary>
	/// Takes _num of the item out of the bag; the entry goes when none is left.
	/// </summary>
	public virtual void DeleteMultiItemsFromBag (Item _item, int _num)
	{
		Item bagItem = GetItemInBag(_item.itemID);
		
		if(bagItem == null)
			return;
		
		bagItem.num -= _num;
		
		if(bagItem.num <= 0)
			Database.Instance().player.itemsData.Remove(bagItem);
		
		Database.Instance().Save();
	}
	
	public virtual void SetItemsNewState (string _itemID, bool _isNew)
	{
		Item bagItem = GetItemInBag(_itemID);
		
		if(bagItem != null)
		{
			bagItem.isNew = _isNew;
			Database.Instance().Save();
		}
	}
	
	public virtual Item GetItemInBag (string _itemID)
	{
		List<Item> itemsData = Database.Instance().player.itemsData;
		
		for(int i = 0; i < itemsData.Count; i++)
		{
			if(itemsData[i].itemID == _itemID)
				return itemsData[i];
		}
		
		return null;
	}
}

/// <summary>
/// An item (data file Resources/Items). Skills are bought for coins before a stage, fossils are
/// cat toys (redeemNum of them unlock catType), blueprints belong to the ship shipID. In the bag,
/// num is the count held and isNew marks it unseen.
/// </summary>
[Serializable]
public class Item
{
	public string itemID = string.Empty;
	public string name;
	public string desc;
	public ItemType type;
	public int shipID;
	public WeaponType catType;
	public int redeemNum;
	public int coins;
	public string drawInfo;
	public bool isNew;
	public int num;
	
	public virtual Item Copy ()
	{
		return (Item)MemberwiseClone();
	}
}

[Serializable]
public class ItemData
{
	public Item item;
}
