/*
 * Points the player at the weakest cat on the team and then at a newly obtained cat. Starting at
 * stage 1, Update calls SelectWeakCat once the ready panel is visible with a non-empty team, and
 * that call runs NextStage. SelectCat at stage 2 then highlights the first selection slot whose
 * weapon is flagged newGet, or finishes and saves the tutorial if none is.
 */
using UnityEngine;

[System.Serializable]
public class TutorialSelectNewCat : TutorialFlow
{
    public override void StartTutorial()
    {
        base.StartTutorial();
        stage = 1;
    }

    public override void Update()
    {
        base.Update();
        
        if ( stage == 1 )
        {
	        if(ui.curMenu == ui.readyMenu && ui.readyMenu.readyPanel.gameObject.activeInHierarchy && ui.readyMenu.catTeamBar.teamSlots.Length > 0)
	        	SelectWeakCat();
        }
    }

    public override void SelectWeakCat()
    {
        // Keeps the slot with the lowest weapon level, skipping repair robots and empty slots, and
        // ties keep the earlier slot. Example: levels 3, 1, 2 give slot 1. If slot 0 is empty,
        // every comparison is skipped and slot 0 stays chosen.
        int weakSlot = 0;
        for(int inx = 0; inx < ui.readyMenu.catTeamBar.teamSlots.Length; inx++)
        {
            WeaponType weapon = ui.readyMenu.catTeamBar.teamSlots[inx].weapon;
            WeaponType weakWeapon = ui.readyMenu.catTeamBar.teamSlots[weakSlot].weapon;
            if(weapon == WeaponType.RepairRobot || weakWeapon == WeaponType.None || weapon == WeaponType.None )
                continue;
            
            if(WeaponManager.Instance().weapons[(int)weakWeapon].GetLevel() > WeaponManager.Instance().weapons[(int)weapon].GetLevel())
                weakSlot = inx;
		}

        SetTarget(ui.readyMenu.catTeamBar.teamSlots[weakSlot].gameObject, new Vector3(0, 0, 0));
		Debug.Log("Select weak cat.");
        SetInstruction(Language.Get("TutorialSelectNewCat_SelectWeakCat", "Tutorial"));
        NextStage();
    }

    public override int GetNewCatSelectSlotIndex()
    {
        int newCatSelectSlot;
        // Returns -1 both for an empty bar and when no slot holds a newly obtained cat, which
        // SelectCat treats as the end of the tutorial.
        if(ui.readyMenu.catTeamBar.catSelectBar.selectSlots.Count == 0)
            newCatSelectSlot = -1;
        else{
            for (int inx = 0; inx < ui.readyMenu.catTeamBar.catSelectBar.selectSlots.Count; inx ++)
            {
                WeaponType w = ui.readyMenu.catTeamBar.catSelectBar.selectSlots[inx].weapon;
                if(WeaponManager.Instance().weapons[(int)w].newGet == 1)
                {
                    return inx;
                }
            }
            newCatSelectSlot = -1;
        }   

        return newCatSelectSlot;
    }

    public override void SelectCat()
    {
        if (stage == 2)
        {
            int newCatSelectSlot = GetNewCatSelectSlotIndex();
            if(newCatSelectSlot != -1)
            {                
	            SetTarget(ui.readyMenu.catTeamBar.catSelectBar.selectSlots[newCatSelectSlot].gameObject, new Vector3(0, 0, 0));
	            SetInstruction(Language.Get("TutorialSelectNewCat_SelectNewCat", "Tutorial"));
            }else{
                FinishTutorial();
                SaveFinish();
            }
        }
    }
}
