/*
 * Animation event target whose Attack event makes the linked RichCatController launch a shell.
 */
using System;
using UnityEngine;

[Serializable]
public class RichCatGuardAnimation : MonoBehaviour
{
    public RichCatController cat;

    public virtual void Attack()
    {
        cat.LaunchShell();
    }

    public virtual void Main()
    {
    }

    public RichCatGuardAnimation()
    {
    }
}
