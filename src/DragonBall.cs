/*
 * A pooled shot. Reset re-activates it at a transform and launches it along that transform's up
 * axis at speed. After lifeTime seconds, or on its first Enemy contact when not ghost, Explode
 * spawns boom, stops the trail, disables the collider and hides the head. Stage 1 then waits for
 * the trail particles to die before marking the entity dead, so the trail fades out in place. A
 * ghost ball ignores OnTriggerEnter. Instead it hurts every overlapping Enemy on each physics step
 * through OnTriggerStay, and still explodes at lifeTime.
 */
using UnityEngine;

[System.Serializable]
public class DragonBall : MonoBehaviour
{
    public Entity ent;
    private float life;
    public float lifeTime;
    private bool toDestroy;
    public virtual void SetToDestroy()
    {
        toDestroy = true;
    }

    public float damage;
    public float speed;

    public ParticleEmitter trail;

    public DragonBall()
    {
        lifeTime = 1;
    }

	public virtual void Start()
	{
        
	}

    /// <summary>
    /// 0 is flying and 1 is exploded, waiting for the trail to empty.
    /// </summary>
    int stage;//0:fly1:trail
    public GameObject head;
    public GameObject boom;
    public bool ghost;
	public virtual void Update()
	{
        if (!ent.alive)
        {
            if (toDestroy)
                Destroy(gameObject);
            else
                gameObject.SetActive(false);
        }
        else
        {
            if (stage == 0)//normal
            {
                if (life < lifeTime)
                    life += TimerController.deltaTime;
                else
                {
                    life = 0;
                    Explode();
                }
            }
            else if (stage == 1)//boom
            {    
                if (trail.particleCount == 0)
                {
                    ent.alive = false;
                }
            }

        }
	}

    public virtual void Reset(Transform t)
    {
        gameObject.SetActive(true);
        life = 0;
        ent.alive = true;
        ent.myTransform.position = t.position;
        ent.myTransform.rotation = t.rotation;
        stage = 0;
        // TransformDirection turns local up into world space, so speed 500 on a transform rotated
        // 90 degrees about z flies along world -x.
        ent.velocity = ent.myTransform.TransformDirection(Vector3.up).normalized * speed;

        trail.emit = true;
        // The collider is re-enabled because Explode turns it off; a reused ball would otherwise
        // never hit, and Entity.CanTarget would report false.
        collider.enabled = true;
        head.SetActive(true);
    }

    public virtual void Explode()
    {
        Instantiate(boom, transform.position, Quaternion.identity);
        trail.emit = false;
        collider.enabled = false;
        stage = 1;
        head.SetActive(false);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (ghost)
            return;
        if (other.gameObject.CompareTag("Enemy"))
        {
            Enemy ene = other.gameObject.GetComponent(typeof(Enemy)) as Enemy;
            ene.Hurt(damage, HurtType.Shell, WeaponType.Dragonball);
            Explode();
        }
    }

    public virtual void OnTriggerStay(Collider other)
    {
        if (!ghost)
            return;
        if (other.gameObject.CompareTag("Enemy"))
        {
            Enemy ene = other.gameObject.GetComponent(typeof(Enemy)) as Enemy;
            ene.Hurt(damage, HurtType.Shell, WeaponType.Dragonball);
        }
    }
}
