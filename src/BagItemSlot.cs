using UnityEngine;

/// <summary>
/// One slot of the bag: an item with its count and "new" flag, or an empty item (itemID empty).
/// A tap selects it on the bag board.
/// </summary>
public class BagItemSlot : MonoBehaviour
{
	public Item itemInfo;
	public GameObject newFlag;
	public GameObject frame;
	public bool isSelected;
	[HideInInspector] public BagBoard board;
	
	public static BagItemSlot Create (BagBoard board, int index)
	{
		GameObject go = new GameObject("slot" + index);
		go.transform.parent = board.transform;
		go.transform.localPosition = new Vector3(index % 6 * 120, -(index / 6) * 120, 0);
		go.AddComponent<exSpriteFont>();
		
		BagItemSlot slot = go.AddComponent<BagItemSlot>();
		slot.board = board;
		slot.newFlag = new GameObject("newFlag");
		slot.newFlag.transform.parent = go.transform;
		slot.frame = new GameObject("frame");
		slot.frame.transform.parent = go.transform;
		slot.SetItem(null);
		return slot;
	}
	
	// null empties the slot.
	public virtual void SetItem (Item item)
	{
		if(item == null)
		{
			item = new Item();
			item.itemID = string.Empty;
		}
		
		itemInfo = item;
		((exSpriteFont)GetComponent(typeof(exSpriteFont))).text = item.itemID == string.Empty ? string.Empty : item.name + " x" + item.num;
		newFlag.SetActive(item.itemID != string.Empty && item.isNew);
	}
	
	public virtual void ShowFrame (bool show)
	{
		frame.SetActive(show);
	}
	
	public virtual void OnMouseUpAsButton ()
	{
		board.UpdateBagBoard(this);
	}
}
