/*
 * Drives the bag panel. A slot click reaches UpdateBagBoard, which stores the chosen index in the
 * shared bagBoardManager, frames that slot, and fills the name, description and action buttons
 * from its item info. Start wires the redeem, sell and switch buttons to RedeemItem, SellItem and
 * SwitchPanel, and each of these acts on the slot at bagBoardManager.selectedSlotIndex. After a
 * redeem or sale, UpdateFrame rebuilds the same display from the stored index, because bag counts
 * and ownership have changed. Item counts come from ItemManager, while ownership, unlocks and
 * currency go through Database.
 */
using System;
using UnityEngine;

[Serializable]
public class BagBoard : MonoBehaviour
{
	public virtual void Start()
	{
		// The button callbacks are assigned only here, so the three buttons do nothing until Start
		// has run.
		redeemBtn.releaseFunc = RedeemItem;
		sellBtn.releaseFunc = SellItem;
		switchBtn.releaseFunc = SwitchPanel;
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Selection is matched by reference: the slot equal to itemSlot becomes selected, and every
	/// other slot loses its frame and selected flag. An empty itemID marks an empty slot, which
	/// clears both texts and hides the info object and all three buttons.
	/// </summary>
	public virtual void UpdateBagBoard(BagItemSlot itemSlot)
	{
		bagBoardManager.InfoObj.SetActive(false);
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] == itemSlot)
			{
				bagBoardManager.selectedSlotIndex = i;
				items[i].ShowFrame(true);
				if (!(items[i].itemInfo.itemID != string.Empty))
				{
					redeemBtn.gameObject.SetActive(false);
					sellBtn.gameObject.SetActive(false);
					switchBtn.gameObject.SetActive(false);
					bagBoardManager.InfoObj.SetActive(false);
					itemName.text = string.Empty;
					itemDesc.text = string.Empty;
				}
				else
				{
					// Viewing an item clears its new marker both in ItemManager and on the slot
					// itself.
					ItemManager.Instance().SetItemsNewState(items[i].itemInfo.itemID, false);
					items[i].newFlag.SetActive(false);
					itemName.text = items[i].itemInfo.name;
					itemDesc.text = items[i].itemInfo.desc;
					// All buttons are hidden first, and the type checks below turn on only those
					// that apply. Item types other than Fossil and Blueprint keep every button
					// hidden.
					redeemBtn.gameObject.SetActive(false);
					sellBtn.gameObject.SetActive(false);
					switchBtn.gameObject.SetActive(false);
					bagBoardManager.InfoObj.SetActive(true);
					bagBoardManager.itemDrawInfo = items[i].itemInfo.drawInfo;
					if (items[i].itemInfo.type == ItemType.Fossil)
					{
						// An unowned fossil offers redeem once the bag holds redeemNum copies.
						// Otherwise the description gets the shortfall appended; for example,
						// redeemNum 5 with 3 in the bag appends 2.
						if (!Database.Instance().ItemIsOwned(items[i].itemInfo.itemID))
						{
							if (ItemManager.Instance().GetItemNumInBag(items[i].itemInfo) >= items[i].itemInfo.redeemNum)
							{
								redeemBtn.gameObject.SetActive(true);
								sellBtn.gameObject.SetActive(false);
								itemDesc.text = items[i].itemInfo.desc + "(还差0个)";
							}
							else
							{
								redeemBtn.gameObject.SetActive(false);
								sellBtn.gameObject.SetActive(false);
								itemDesc.text = items[i].itemInfo.desc + "(还差" + (items[i].itemInfo.redeemNum - ItemManager.Instance().GetItemNumInBag(items[i].itemInfo)) + "个)";
							}
						}
						else if (ItemManager.Instance().GetItemNumInBag(items[i].itemInfo) > 0)
						{
							// An owned fossil can only be sold, and only while at least one copy
							// remains in the bag.
							redeemBtn.gameObject.SetActive(false);
							sellBtn.gameObject.SetActive(true);
							itemDesc.text = "你已经拥有这只猫咪了，可以将该玩具出售。";
						}
						else
						{
							redeemBtn.gameObject.SetActive(false);
							sellBtn.gameObject.SetActive(false);
						}
					}
					else if (items[i].itemInfo.type == ItemType.Blueprint)
					{
						itemDesc.text = items[i].itemInfo.desc;
						// An owned blueprint shows the switch button when Database allows an
						// upgrade with it. Failing that, the sell button appears only when its
						// shipID is at max level.
						if (Database.Instance().ItemIsOwned(items[i].itemInfo.itemID))
						{
							if (Database.Instance().CanUpgradeShipWithBlueprint(items[i].itemInfo.itemID))
							{
								switchBtn.gameObject.SetActive(true);
							}
							else if (Database.Instance().ShipIsMaxLevel(items[i].itemInfo.shipID))
							{
								redeemBtn.gameObject.SetActive(false);
								sellBtn.gameObject.SetActive(true);
								switchBtn.gameObject.SetActive(false);
							}
							else
							{
								redeemBtn.gameObject.SetActive(false);
								sellBtn.gameObject.SetActive(false);
								switchBtn.gameObject.SetActive(false);
							}
						}
						else
						{
							redeemBtn.gameObject.SetActive(false);
							sellBtn.gameObject.SetActive(false);
							switchBtn.gameObject.SetActive(false);
						}
					}
				}
			}
			else
			{
				items[i].isSelected = false;
				items[i].ShowFrame(false);
			}
		}
	}

	/// <summary>
	/// Rebuilds the display from bagBoardManager.selectedSlotIndex after ResetUI, using the same
	/// per-type button rules as UpdateBagBoard. An index outside the array leaves every slot
	/// unframed and the texts unchanged.
	/// </summary>
	public virtual void UpdateFrame()
	{
		bagBoardManager.ResetUI();
		for (int i = 0; i < items.Length; i++)
		{
			if (i == bagBoardManager.selectedSlotIndex)
			{
				items[i].ShowFrame(true);
				if (items[i].itemInfo.itemID != string.Empty)
				{
					ItemManager.Instance().SetItemsNewState(items[i].itemInfo.itemID, false);
					items[i].newFlag.SetActive(false);
					itemName.text = items[i].itemInfo.name;
					itemDesc.text = items[i].itemInfo.desc;
					bagBoardManager.InfoObj.SetActive(true);
					bagBoardManager.itemDrawInfo = items[i].itemInfo.drawInfo;
					redeemBtn.gameObject.SetActive(false);
					sellBtn.gameObject.SetActive(false);
					switchBtn.gameObject.SetActive(false);
					if (items[i].itemInfo.type == ItemType.Fossil)
					{
						if (!Database.Instance().ItemIsOwned(items[i].itemInfo.itemID))
						{
							if (ItemManager.Instance().GetItemNumInBag(items[i].itemInfo) >= items[i].itemInfo.redeemNum)
							{
								redeemBtn.gameObject.SetActive(true);
								sellBtn.gameObject.SetActive(false);
								itemDesc.text = items[i].itemInfo.desc + "(还差0个)";
							}
							else
							{
								redeemBtn.gameObject.SetActive(false);
								sellBtn.gameObject.SetActive(false);
								itemDesc.text = items[i].itemInfo.desc + "(还差" + (items[i].itemInfo.redeemNum - ItemManager.Instance().GetItemNumInBag(items[i].itemInfo)) + "个)";
							}
						}
						else if (ItemManager.Instance().GetItemNumInBag(items[i].itemInfo) > 0)
						{
							redeemBtn.gameObject.SetActive(false);
							sellBtn.gameObject.SetActive(true);
							itemDesc.text = "你已经拥有这只猫咪了，可以将该玩具出售。";
						}
						else
						{
							redeemBtn.gameObject.SetActive(false);
							sellBtn.gameObject.SetActive(false);
						}
					}
					else if (items[i].itemInfo.type == ItemType.Blueprint)
					{
						itemDesc.text = items[i].itemInfo.desc;
						if (Database.Instance().ItemIsOwned(items[i].itemInfo.itemID))
						{
							if (Database.Instance().CanUpgradeShipWithBlueprint(items[i].itemInfo.itemID))
							{
								switchBtn.gameObject.SetActive(true);
							}
							else if (Database.Instance().ShipIsMaxLevel(items[i].itemInfo.shipID))
							{
								redeemBtn.gameObject.SetActive(false);
								sellBtn.gameObject.SetActive(true);
								switchBtn.gameObject.SetActive(false);
							}
							else
							{
								redeemBtn.gameObject.SetActive(false);
								sellBtn.gameObject.SetActive(false);
								switchBtn.gameObject.SetActive(false);
							}
						}
						else
						{
							redeemBtn.gameObject.SetActive(false);
							sellBtn.gameObject.SetActive(false);
							switchBtn.gameObject.SetActive(false);
						}
					}
				}
				else
				{
					redeemBtn.gameObject.SetActive(false);
					sellBtn.gameObject.SetActive(false);
					switchBtn.gameObject.SetActive(false);
					bagBoardManager.InfoObj.SetActive(false);
					itemName.text = string.Empty;
					itemDesc.text = string.Empty;
				}
			}
			else
			{
				items[i].isSelected = false;
				items[i].ShowFrame(false);
			}
		}
	}

	public virtual void RedeemItem()
	{
		for (int i = 0; i < items.Length; i++)
		{
			if (i == bagBoardManager.selectedSlotIndex)
			{
				if (items[i].itemInfo.itemID != string.Empty)
				{
					// Removes redeemNum copies only when the bag holds at least that many.
					if (ItemManager.Instance().GetItemNumInBag(items[i].itemInfo) >= items[i].itemInfo.redeemNum)
					{
						ItemManager.Instance().DeleteMultiItemsFromBag(items[i].itemInfo, items[i].itemInfo.redeemNum);
					}
					string prompt = string.Empty;
					string msg = string.Empty;
					string cat = string.Empty;
					// Only Fossil items unlock a cat, keyed by catType, and the message drops a
					// fixed word from the item name. For other types the message is posted with an
					// empty prompt and empty text.
					if (items[i].itemInfo.type == ItemType.Fossil)
					{
						Database.Instance().CatUnlock(items[i].itemInfo.catType);
						prompt = "解锁猫咪";
						cat = items[i].itemInfo.name;
						cat = cat.Replace("娃娃", string.Empty);
						msg = "恭喜你解锁了猫咪 '" + cat + "'";
					}
					MessageManager.Instance().AddMessage(prompt, msg);
				}
			}
			else
			{
				items[i].isSelected = false;
				items[i].ShowFrame(false);
			}
		}
		// Refreshes so that counts, ownership and buttons reflect the redemption.
		UpdateFrame();
	}

	/// <summary>
	/// Sells every copy of the selected item in one action, not a single copy.
	/// </summary>
	public virtual void SellItem()
	{
		string prompt = null;
		string msg = null;
		for (int i = 0; i < items.Length; i++)
		{
			if (i == bagBoardManager.selectedSlotIndex)
			{
				if (items[i].itemInfo.itemID != string.Empty)
				{
					int itemNumInBag = ItemManager.Instance().GetItemNumInBag(items[i].itemInfo);
					if (itemNumInBag > 0)
					{
						ItemManager.Instance().DeleteMultiItemsFromBag(items[i].itemInfo, itemNumInBag);
						prompt = string.Empty;
						msg = string.Empty;
						string itemName = string.Empty;
						if (items[i].itemInfo.type == ItemType.Blueprint)
						{
							prompt = "获得物品";
							itemName = items[i].itemInfo.name;
							// The two listed IDs pay 18 fish per copy, and other blueprints pay
							// 1000 coins per copy; 3 copies give 54 fish or 3000 coins.
							if (items[i].itemInfo.itemID == "ITEM_204" || items[i].itemInfo.itemID == "ITEM_205")
							{
								msg = "你出售了 '" + itemName + "' x" + itemNumInBag + ", 获得了" + itemNumInBag * 18 + "条鱼";
								Database.Instance().AddFish(itemNumInBag * 18);
							}
							else
							{
								msg = "你出售了 '" + itemName + "' x" + itemNumInBag + ", 获得了" + itemNumInBag * 1000 + "金币";
								Database.Instance().AddCoins(itemNumInBag * 1000);
							}
						}
						else if (items[i].itemInfo.type == ItemType.Fossil)
						{
							// Fossils pay 5 fish per copy, so 4 copies give 20 fish.
							prompt = "获得物品";
							itemName = items[i].itemInfo.name;
							msg = "你出售了 '" + itemName + "' x" + itemNumInBag + ", 获得了" + itemNumInBag * 5 + "条鱼";
							Database.Instance().AddFish(itemNumInBag * 5);
						}
					}
					// prompt and msg stay null when the bag held none, and stay empty strings for
					// item types other than Blueprint and Fossil.
					MessageManager.Instance().AddMessage(prompt, msg);
				}
			}
			else
			{
				items[i].isSelected = false;
				items[i].ShowFrame(false);
			}
		}
		UpdateFrame();
	}

	public virtual void SwitchPanel()
	{
		for (int i = 0; i < items.Length; i++)
		{
			// For a non-empty selected slot, hides the bag panel and opens the ship upgrade menu
			// with that item ID. No UpdateFrame follows.
			if (i == bagBoardManager.selectedSlotIndex && items[i].itemInfo.itemID != string.Empty)
			{
				MenuSystem.Instance().bagPanel.HideMenu();
				MenuSystem.Instance().shipUpgradeMenu.ShowMenuWithItemID(items[i].itemInfo.itemID);
			}
		}
	}

	/// <summary>
	/// Slots in index order; bagBoardManager.selectedSlotIndex indexes into this array.
	/// </summary>
	public BagItemSlot[] items;

	public exSpriteFont itemName;

	public exSpriteFont itemDesc;

	public bool isUnlock;

	/// <summary>
	/// Shared state holding the selected index, the info object and the draw info of the shown
	/// item.
	/// </summary>
	public BagBoardManager bagBoardManager;

	public CustomButton sellBtn;

	public CustomButton redeemBtn;

	public CustomButton switchBtn;
}
