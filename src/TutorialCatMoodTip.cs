using UnityEngine;

/// <summary>
/// The tip about the cats' mood, shown after the cat team tip.
/// </summary>
[System.Serializable]
public class TutorialCatMoodTip : TutorialCatsTip
{
}
