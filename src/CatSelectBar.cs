using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bar of owned cats that opens when a team slot is tapped: picking one puts it into that slot
/// and closes the bar; afterHideFunc runs whenever the bar closes.
/// </summary>
public class CatSelectBar : MonoBehaviour
{
	public List<SelectSlot> selectSlots = new List<SelectSlot>();
	public Action afterHideFunc;
	
	CatTeamBar teamBar;
	int slotIndex;
	
	public virtual void Show (CatTeamBar _teamBar, int _slotIndex)
	{
		teamBar = _teamBar;
		slotIndex = _slotIndex;
		gameObject.SetActive(true);
		
		foreach(SelectSlot slot in selectSlots)
			Destroy(slot.gameObject);
		selectSlots.Clear();
		
		WeaponManager wm = WeaponManager.Instance();
		for(int i = 0; i < wm.weapons.Length; i++)
			if(wm.weapons[i].itemState == ItemState.Bought)
				selectSlots.Add(SelectSlot.Create(transform, (WeaponType)i, selectSlots.Count, Pick));
		
		InputManager.Instance().AddBackFunction(Hide);
		
		if(TutorialManager.Instance().curTutorial != null)
			TutorialManager.Instance().curTutorial.SelectCat();
	}
	
	public virtual void Pick (WeaponType weapon)
	{
		Hide();
		teamBar.SetCat(slotIndex, weapon);
		
		// The running tutorial points at what comes after the pick (SelectCat ends the new-cat
		// flow once no new cat is left; SelectCatTeam aims the departure flow at the next empty slot).
		TutorialFlow flow = TutorialManager.Instance().curTutorial;
		if(flow != null)
		{
			flow.SelectCat();
			flow.SelectCatTeam();
		}
	}
	
	public virtual void Hide ()
	{
		InputManager.Instance().RemoveBackFunction(Hide);
		gameObject.SetActive(false);
		
		if(afterHideFunc != null)
			afterHideFunc();
	}
}
