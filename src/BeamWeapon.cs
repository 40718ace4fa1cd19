/*
 * Fires one beam by playing its clip through the audio manager, starting the halo and beam sprite
 * animations, then resetting the beam.
 */
using System;
using UnityEngine;

[Serializable]
public class BeamWeapon : MonoBehaviour
{
    public Beam beam;
    public exSpriteAnimation beamHalo;
    public exSpriteAnimation beamAnimation;
    public AudioClip beamClip;

    public virtual void Fire()
    {
        AudioManager.Instance().PlaySFX(beamClip);
        beamHalo.PlayDefault();
        beamAnimation.PlayDefault();
        beam.Reset();
    }

    public virtual void Main()
    {
    }

    public BeamWeapon()
    {
    }
}
