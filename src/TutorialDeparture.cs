/*
 * Guides the player through departure by stage: stage 0 points at the ready button, stage 1 at an
 * empty team slot to fill, and stage 2 at the play button. SelectCatTeam moves on when no team
 * slot is empty, and SelectCat points at the first cat in the selection bar.
 */
using UnityEngine;

[System.Serializable]
public class TutorialDeparture : TutorialFlow
{
    public override void ShowMenu()
    {
        if (stage == 0)
        {
            // Acts only while the ready menu is open; otherwise ShowMenu does nothing.
            if (ui.curMenu == ui.readyMenu)
            {
                SetTarget(ui.readyMenu.readyBtn.gameObject, new Vector3(-100, 100, 0));
                SetInstruction(Language.Get("TutorialDeparture_DepartureButton", "Tutorial"));
            }
        }
    }

    public override void NextStage()
    {
        base.NextStage();

        if (stage == 1)
            SelectCatTeam();
        else if (stage == 2)
        {
            SetTarget(ui.readyMenu.readyPanel.playBtn.gameObject, new Vector3(-100, 100, 0));
            SetInstruction(Language.Get("TutorialDeparture_PlayGame", "Tutorial"));
        }
    }

    public override void SelectCatTeam()
    {
        if(stage ==1)
        {
	        for(int i = 0; i < ui.readyMenu.catTeamBar.teamSlots.Length; i++)
	        {
	            if (ui.readyMenu.catTeamBar.teamSlots[i].weapon == WeaponType.None)
	            {
	                SetTarget(ui.readyMenu.catTeamBar.teamSlots[i].gameObject, new Vector3(0, 0, 0));
	                SetInstruction(Language.Get("TutorialDeparture_SelectCat", "Tutorial"));
	                return;
	            }
            }

            // Reached only when every team slot already has a weapon, so the cat-selection step is
            // passed over.
            NextStage();
        }
    }

    public override void SelectCat()
    {
        if (stage == 1)
        {
            SetTarget(ui.readyMenu.catTeamBar.catSelectBar.selectSlots[0].gameObject, new Vector3(0, 0, 0));
            SetInstruction(Language.Get("TutorialDeparture_SelectCat", "Tutorial"));
        }
    }
}
