using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The slot side of the bag board: ResetUI fills the board's slots from the bag (at least
/// slotCount slots) and clears the selection display; the board then shows the selected slot.
/// </summary>
public class BagBoardManager : MonoBehaviour
{
	public GameObject InfoObj;
	public int selectedSlotIndex = -1;
	// The picture of the selected item, named as the item data names it.
	public string itemDrawInfo;
	public int slotCount = 24;
	[HideInInspector] public BagBoard board;
	
	public virtual void ResetUI ()
	{
		List<Item> bag = new List<Item>();
		foreach(Item item in Database.Instance().player.itemsData)
			if(item.num > 0)
				bag.Add(item);
		
		int count = Mathf.Max(slotCount, bag.Count);
		if(board.items == null)
			board.items = new BagItemSlot[0];
		if(board.items.Length < count)
		{
			BagItemSlot[] slots = new BagItemSlot[count];
			for(int i = 0; i < count; i++)
				slots[i] = i < board.items.Length ? board.items[i] : BagItemSlot.Create(board, i);
			board.items = slots;
		}
		
		for(int i = 0; i < board.items.Length; i++)
		{
			board.items[i].SetItem(i < bag.Count ? bag[i] : null);
			board.items[i].ShowFrame(false);
		}
		
		InfoObj.SetActive(false);
		board.itemName.text = string.Empty;
		board.itemDesc.text = string.Empty;
		board.redeemBtn.gameObject.SetActive(false);
		board.sellBtn.gameObject.SetActive(false);
		board.switchBtn.gameObject.SetActive(false);
	}
}
