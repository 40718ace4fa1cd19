/*
 * Forwards animation events to the beams of the linked BeamWeaponController, firing one beam by
 * array index or every beam in array order.
 */
using System;
using UnityEngine;

[Serializable]
public class BeamAnimationReceiver : MonoBehaviour
{
    public BeamWeaponController bwc;

    public virtual void Fire(int _index)
    {
        bwc.beamWeapons[_index].Fire();
    }

    public virtual void AllFire()
    {
        for (int index = 0; index < bwc.beamWeapons.Length; index++)
            bwc.beamWeapons[index].Fire();
    }

    public virtual void Main()
    {
    }

    public BeamAnimationReceiver()
    {
    }
}
