using UnityEngine;

/// <summary>
/// The fire cannon's flame: while firing, it burns every enemy in the strip rangeLength ahead of
/// it and rangeWidth high, damage each tick.
/// </summary>
public class Flame : MonoBehaviour
{
	[HideInInspector] public int damage;
	[HideInInspector] public float rangeWidth;
	[HideInInspector] public float rangeLength;
	[HideInInspector] public bool firing;
	
	public float tick = 0.2f;
	float toggle;
	
	public virtual void Fire ()
	{
		firing = true;
		toggle = tick;
	}
	
	public virtual void StopFire ()
	{
		firing = false;
	}
	
	public virtual void Update ()
	{
		if (!firing)
			return;
		
		toggle += TimerController.deltaTime;
		if (toggle < tick)
			return;
		toggle = 0;
		
		Vector3 pos = transform.position;
		Enemy[] enemies = EnemyManager.Instance().enemies.ToArray();
		for (int i = 0; i < enemies.Length; i++)
		{
			Vector3 p = enemies[i].transform.position;
			if (enemies[i].ent.alive && p.x >= pos.x && p.x <= pos.x + rangeLength && Mathf.Abs(p.y - pos.y) <= rangeWidth / 2)
				enemies[i].Hurt(damage, HurtType.Fire, WeaponType.None);
		}
	}
}
