/*
 * Shows or hides one energy point by toggling its sprite's renderer.
 */
using UnityEngine;
using ex2D;

[System.Serializable]
public class EnergyPoint : MonoBehaviour
{
    public exSprite point;

    public virtual void Show()
    {
        point.renderer.enabled = true;
    }

    public virtual void Hide()
    {
        point.renderer.enabled = false;
    }
}
