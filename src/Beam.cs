using UnityEngine;

/// <summary>
/// One beam shot: shines for lifeTime after Reset and hurts each enemy it touches.
/// </summary>
public class Beam : MonoBehaviour
{
	public float damage = 10;
	public float lifeTime = 0.4f;
	public WeaponType weapon = WeaponType.BeamGun;
	
	float life;
	
	public virtual void Reset ()
	{
		gameObject.SetActive(true);
		life = 0;
	}
	
	public virtual void Update ()
	{
		life += TimerController.deltaTime;
		if (life >= lifeTime)
			gameObject.SetActive(false);
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.CompareTag("Enemy"))
		{
			Enemy ene = other.gameObject.GetComponent(typeof(Enemy)) as Enemy;
			ene.Hurt(damage, HurtType.Beam, weapon);
		}
	}
}
