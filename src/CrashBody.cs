using UnityEngine;

/// <summary>
/// A part of an enemy that breaks off when it is destroyed and falls away spinning.
/// </summary>
public class CrashBody : MonoBehaviour
{
	public float lifeTime = 2;
	
	/// <summary>
	/// _velocity is the enemy's move of this frame; the part keeps it, pushed by _force, up a
	/// little and then falling.
	/// </summary>
	public virtual void Crash (Vector3 _velocity, float _force)
	{
		transform.parent = null;
		
		Entity ent = GetComponent(typeof(Entity)) as Entity;
		if (ent == null)
			ent = gameObject.AddComponent(typeof(Entity)) as Entity;
		
		float dt = TimerController.deltaTime;
		ent.velocity = (dt > 0 ? _velocity / dt : Vector3.zero) * _force + new Vector3(0, 200 * _force, 0);
		ent.acceleration = new Vector3(0, -3, 0);
		ent.rotateOn = true;
		ent.rotateSpeed = Random.Range(-360, 360);
		ent.SetAutoDestroy(true, lifeTime);
	}
}
