/*
 * A pooled area-damage burst. Reset moves it and its boom emitter to a transform and emits
 * particles. For interval seconds (stage 0), trigger contacts hurt the side opposite flag: enemies
 * for a Player flag, the player for an Enemy flag. In stage 1 it waits for the emitter to run out
 * of particles, then deactivates, or is destroyed if toDestroy is set.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DamageExplosion : MonoBehaviour
{
    [HideInInspector]
    public Transform myTransform;
    [HideInInspector]
    public int stage;//0: generate 1: particle emit
    public WeaponFlag flag;
    
    public int damage;

    public bool toDestroy;
    public ParticleEmitter boom;

    public float toggle;
    public float interval;
    public DamageExplosion()
    {
        damage = 1;
        interval = 0.6f;
    }

	public virtual void Awake()
	{
	}

	public virtual void Reset(Transform _t)
	{
		gameObject.SetActive(true);
        myTransform.position = _t.position;
        boom.transform.position = myTransform.position;
        stage = 0;
        boom.Emit();
        // toggle restarts here, so a reused burst gets a full damage window.
        toggle = 0;
	}

	public virtual void Start()
	{
        
	}

	public virtual void Update()
	{
        if (stage == 0)
        {
            if (toggle < interval)
                toggle += TimerController.deltaTime;
            else
            {
                stage = 1;
            }
        }
        else if (stage == 1)//clear and reset
        {
            if (boom.particleCount == 0)
            {
                if (toDestroy)
                    Destroy(gameObject);
                else
                    gameObject.SetActive(false);
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Contacts that arrive after the interval window deal nothing.
        if (stage != 0)
            return;
        if (flag == WeaponFlag.Player)
        {
            if (other.gameObject.CompareTag("Enemy"))
            {
                Enemy ene = other.gameObject.GetComponent(typeof(Enemy)) as Enemy;
                // Enemy.Hurt leaves HP unchanged for exactly this Explosion and BarrageLauncher
                // pair, so this hit only flashes, scores and reports.
                ene.Hurt(damage, HurtType.Explosion, WeaponType.BarrageLauncher);
            }
        }else if (flag == WeaponFlag.Enemy)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                PlayerController player = other.gameObject.GetComponent(typeof(PlayerController)) as PlayerController;
                player.Hurt(damage, HurtType.Explosion);
            }
        }
    }
}
