using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cat upgrade of the result screen: a bar of the team's cats (catBar) over the upgrade panel
/// of the chosen one, the first at opening.
/// </summary>
public class CatUpgradeMenu : BasePanel
{
	public CatUpgradePanel upgradePanel;
	public GameObject catBar;
	
	List<SelectSlot> slots = new List<SelectSlot>();
	
	public virtual void ShowMenuWithCatBar ()
	{
		ShowMenu();
		
		foreach(SelectSlot slot in slots)
			Destroy(slot.gameObject);
		slots.Clear();
		
		foreach(WeaponType weapon in Database.Instance().GetCurTeam().weapons)
			if(weapon != WeaponType.None)
				slots.Add(SelectSlot.Create(catBar.transform, weapon, slots.Count, SelectCat));
		
		if(slots.Count > 0)
			SelectCat(slots[0].weapon);
	}
	
	public virtual void SelectCat (WeaponType weapon)
	{
		upgradePanel.ShowMenu(weapon);
	}
	
	// The result screen's upgrade counts follow what was spent here.
	public override void HideMenu ()
	{
		base.HideMenu();
		
		if(upgradePanel.gameObject.activeSelf)
			upgradePanel.HideMenu();
		
		ResultMenu resultMenu = MenuSystem.Instance().resultMenu;
		if(resultMenu.gameObject.activeInHierarchy)
			resultMenu.UpdateLevelUpTimes();
	}
}
