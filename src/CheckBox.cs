/*
 * Makes a checkbox driven by a CustomButton on the same GameObject: Awake fetches the button, and
 * Start sets its release handler to ToggleButton and syncs the cross. The cross shows when off and
 * hides when on, and toggling also invokes onFunc or offFunc.
 */
using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class CheckBox : MonoBehaviour
{
    public exSprite box;

    public CustomButton btn;

    public Color onColor;

    public Color offColor;

    public bool on;

    public Action onFunc;

    public Action offFunc;

    public GameObject cross;

    public CheckBox()
    {
        onColor = Color.green;
        offColor = Color.red;
    }

    public virtual void Awake()
    {
        btn = GetComponent(typeof(CustomButton)) as CustomButton;
    }

    public virtual void Start()
    {
        // Done in Start so that btn, fetched in Awake, is already set.
        btn.releaseFunc = ToggleButton;
        UpdateState();
    }

    public virtual void UpdateState()
    {
        // Only syncs the cross and calls neither onFunc nor offFunc.
        if (on) cross.SetActive(false);
        else cross.SetActive(true);
    }

    public virtual void ToggleButton()
    {
        on = !on;

        if (on)
        {
            cross.SetActive(false);
            onFunc();
        }
        else
        {
            cross.SetActive(true);
            offFunc();
        }
    }

    /// <summary>
    /// Invokes the callback even when _on equals the current state, and throws if that delegate is
    /// unassigned.
    /// </summary>
    public virtual void SetOn(bool _on)
    {
        on = _on;

        if (on)
        {
            cross.SetActive(false);
            onFunc();
        }
        else
        {
            cross.SetActive(true);
            offFunc();
        }
    }

    public virtual void Main()
    {
    }
} // class CheckBox
