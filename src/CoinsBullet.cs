/*
 * A coin projectile built on the ThrowObject hooks. Init re-activates a pooled instance at a
 * transform with a random tumble, SetTargetPos derives its launch from startPos, and Update places
 * it with GetPathPos until lifeTime runs out. A hit on an Enemy deals the damage given to
 * SetDamage and hands motion over to the Entity, which flings the coin off with gravity. Explode
 * moves it to stage 1, which zeroes velocity and marks it dead. The next frame then hides it, or
 * destroys it if ToDestroy was called.
 */
using UnityEngine;

[System.Serializable]
public class CoinsBullet : ThrowObject
{
    private int stage;
    private float life;
    private float lifeTime;

    private Transform myTransform;
    /// <summary>
    /// Read only once ent.alive is false: it decides between Destroy and deactivating for reuse.
    /// </summary>
    private bool toDestroy;
    public virtual void ToDestroy()
    {
        toDestroy = true;
    }

    private Vector3 targetPos;
    private float damage;

    public AudioClip hitCoinClip;

	public override void Awake()
	{
        ent = GetComponent(typeof(Entity)) as Entity;
        myTransform = transform;
	}

	public override void Init(Transform _t)
	{
        gameObject.SetActive(true);
        life = 0;
        ent.alive = true;
        myTransform.position = _t.position;
        myTransform.rotation = _t.rotation;
        stage = 0;
        // While velocityOff is true, Entity does not integrate velocity, so position comes only
        // from GetPathPos.
        ent.velocityOff = true;

        startPos = myTransform.position;
        Vector3 angles = myTransform.eulerAngles;
        angles.y = Random.Range(0, 360);
        myTransform.eulerAngles = angles;
        angles = myTransform.eulerAngles;
        angles.x = Random.Range(0, 360);
        myTransform.eulerAngles = angles;
        angles = myTransform.eulerAngles;
        angles.z = Random.Range(0, 360);
        myTransform.eulerAngles = angles;

        // Makes scale uniform 1: x is set to 1, then copied into y and z.
        Vector3 scale = myTransform.localScale;
        scale.x = 1;
        myTransform.localScale = scale;
        scale = myTransform.localScale;
        scale.y = myTransform.localScale.x;
        myTransform.localScale = scale;
        scale = myTransform.localScale;
        scale.z = myTransform.localScale.x;
        myTransform.localScale = scale;
	}

    public override void SetDamage(float _damage)
    {
        damage = _damage;
    }

    public override void SetTargetPos(Vector3 _targetPos)
    {
        targetPos = _targetPos;
        UpdateTarget();
    }

    public override void UpdateTarget()
    {
        dir = targetPos - startPos;
        // The int overload of Random.Range excludes its upper bound, so this first argument is
        // 1500 to 2499.
        initVel = GetInitVel(Random.Range(1500, 2500), 1250, startPos, targetPos);

        lifeTime = 1.5f;

        // dir is flattened to the xy plane, and angle takes its sign from dir.y; for example, dir
        // (1, -1, 0) gives -45.
        dir.z = 0;
        if (dir.y > 0)
            angle = Vector3.Angle(new Vector3(1, 0, 0), dir);
        else
            angle = -Vector3.Angle(new Vector3(1, 0, 0), dir);
    }

	public override void Update()
	{
        Vector3 angles = myTransform.eulerAngles;
        angles.y = myTransform.eulerAngles.y + 500 * TimerController.deltaTime;
        myTransform.eulerAngles = angles;
        if (!ent.alive)
        {
            // Destroy takes effect at the end of the frame, so deactivating on the same frame is
            // harmless.
            if (toDestroy)
                Destroy(gameObject);
            gameObject.SetActive(false);
        }
        else
        {
            if (stage == 0)//normal
            {
                if (life < lifeTime)
                    life += TimerController.deltaTime;
                else
                    Explode();

                // After a hit this is skipped and Entity moves the coin, but life keeps counting,
                // so Explode still fires at lifeTime.
                if (ent.velocityOff)
                    myTransform.position = GetPathPos(initVel.x, life);
            }
            else if (stage == 1)//boom
            {
                ent.velocity = new Vector3(0, 0, 0);
                ent.alive = false;
            }
        }
	}

    public override void Explode()
    {
        stage = 1;
    }

	public override void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.CompareTag("Enemy"))
        {
            if (Random.value >= 0.5f)
                AudioManager.Instance().PlaySFX(hitCoinClip);

            Enemy ene = other.gameObject.GetComponent(typeof(Enemy)) as Enemy;
            ene.Hurt(damage, HurtType.Shell, WeaponType.RichCat);
            // Entity multiplies acceleration by 60 per second, so -60 pulls the coin down by 3600
            // per second each second.
            ent.velocityOff = false;
            ent.acceleration.y = -60;
            ent.velocity.x = Random.Range(-600, 600);
            ent.velocity.y = Random.Range(300, 600);
        }
	}
}
