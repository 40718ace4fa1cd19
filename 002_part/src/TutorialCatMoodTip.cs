using UnityEngine;

/// <summary>
/// The tip about the cats' mood, shown after the cat team tip; its wait starts again on every
/// showing, so the tap that closed the cat team tip does not close this one too.
/// </summary>
[System.Serializable]
public class TutorialCatMoodTip : TutorialCatsTip
{
    public override void ShowMenu(){
        skip = false;
        tapToggle = 0;
        tap.SetActive(false);
        base.ShowMenu();
    }
}
