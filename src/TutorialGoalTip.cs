/*
 * Freezes game time by setting timescale to 0 while the goal tip is shown, and restores it to 1 on
 * hiding.
 */
using UnityEngine;

[System.Serializable]
public class TutorialGoalTip : BasePanel
{
    public override void ShowMenu()
    {
        Time.timeScale = 0;
        base.ShowMenu();
    }

    public override void HideMenu()
    {
        base.HideMenu();
        Time.timeScale = 1;
    }
}
