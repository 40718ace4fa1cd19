/*
 * On enable, picks the guard head frame from the RichCat weapon level: frame 0 up to level 2,
 * frame 1 for levels 3 to 6, and frame 2 from level 7.
 */
using System;
using UnityEngine;

[Serializable]
public class RichCatPreview : MonoBehaviour
{
    public exSpriteAnimation guardHead;

    public virtual void OnEnable()
    {
        var lv = WeaponManager.Instance().weapons[(int)WeaponType.RichCat].GetLevel();
        if (lv <= 2)
            guardHead.SetFrame("Cat16_Guard", 0);
        else if (lv >= 3 && lv <= 6)
            guardHead.SetFrame("Cat16_Guard", 1);
        else if (lv >= 7)
            guardHead.SetFrame("Cat16_Guard", 2);
    }

    public virtual void Main()
    {
    }

    public RichCatPreview()
    {
    }
}
