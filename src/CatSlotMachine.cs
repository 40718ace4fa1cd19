using UnityEngine;
using System.Collections;

/// <summary>
/// The slot machine of the cat slot menu: SlotCat spins the reels for spinTime, then the menu's
/// GetCat draws and shows the reward.
/// </summary>
public class CatSlotMachine : MonoBehaviour
{
	public CatSlotMenu slotMenu;
	public GameObject reels;
	public float spinTime = 2;
	
	int spins;
	
	public virtual void Awake ()
	{
		reels.SetActive(false);
	}
	
	// slotType 0 normal, 1 advance, 2 crazy: CatSlotMenu keeps it for GetCat.
	public virtual void SlotCat (int slotType)
	{
		StartCoroutine(Spin());
	}
	
	IEnumerator Spin ()
	{
		spins++;
		reels.SetActive(true);
		
		yield return new WaitForSeconds(spinTime);
		
		spins--;
		reels.SetActive(spins > 0);
		slotMenu.GetCat();
	}
}
