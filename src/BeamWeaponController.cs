using UnityEngine;

/// <summary>
/// A beam cat: each attack plays its firing animation, whose event (BeamAnimationReceiver) fires
/// its beams along the enemy's height.
/// </summary>
public class BeamWeaponController : CatController
{
	public BeamWeapon[] beamWeapons = new BeamWeapon[0];
	public BeamAnimationReceiver receiver;
	
	public override void SetLevel (int _level)
	{
		base.SetLevel(_level);
		for (int i = 0; i < beamWeapons.Length; i++)
		{
			beamWeapons[i].beam.damage = damage;
			beamWeapons[i].beam.weapon = weaponType;
		}
	}
	
	public override void Attack (Enemy _target)
	{
		for (int i = 0; i < beamWeapons.Length; i++)
		{
			Vector3 pos = beamWeapons[i].beam.transform.position;
			pos.y = _target.transform.position.y;
			beamWeapons[i].beam.transform.position = pos;
		}
		
		if (anim != null)
			anim.Play("Fire");
		// No animation runs here to send the event: the beams fire at once.
		receiver.AllFire();
	}
}
