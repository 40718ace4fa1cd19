/*
 * Walks the player from the ready menu through the cats menu to the cat slot menu. It does this by
 * pointing at one button and showing localized text that depend on the current menu. NextStage
 * clears the pointer at stage 1 and points at the back button at stage 2.
 */
using UnityEngine;

[System.Serializable]
public class TutorialSlotCat : TutorialFlow
{
    public override void ShowMenu()
    {
        // In stage 0, a menu other than these three leaves the previous target and text as they
        // were.
        if (stage == 0)
        {
            if (ui.curMenu == ui.readyMenu)
            {
                SetTarget(ui.readyMenu.catsBtn.gameObject, new Vector3(100, 50, 0));
                SetInstruction(Language.Get("TutorialSlotCat_CatButton", "Tutorial"));
            }
            else if (ui.curMenu == ui.catsMenu)
            {
                SetTarget(ui.catsMenu.slotBtn.gameObject, new Vector3(-100, 100, 0));
                SetInstruction(Language.Get("TutorialSlotCat_CatMachine", "Tutorial"));
            }
            else if(ui.curMenu == ui.catSlotMenu)
            {
                SetTarget(ui.catSlotMenu.advanceSlotBtn.gameObject, new Vector3(-90, 100, 0));
                SetInstruction(Language.Get("TutorialSlotCat_SlotCat", "Tutorial"));
            }
        }
        else if (stage == 2)
            FinishTutorial();
    }

    public override void NextStage()
    {
        // The checks below test stage only after the base call, so they act on whatever value it
        // leaves.
        base.NextStage();
        if (stage == 1)
        {
            // Clears the pointer and text while the machine is running.
            SetTarget(null);
            SetInstruction(string.Empty);
        }
        else if (stage == 2)
        {
            // At stage 2, the next ShowMenu call finishes the tutorial.
            SetTarget(ui.catSlotMenu.backBtn.gameObject, new Vector3(100, 100, 0));
            SetInstruction(Language.Get("TutorialSlotCat_Back", "Tutorial"));
        }
    }
}
