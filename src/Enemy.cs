/*
 * Base enemy behaviour. Hurt applies damage, doubled while freezing, then flashes or tints,
 * updates the bar, and reports to ScoreManager and MissionManager. Update fades the flash, runs
 * the freeze timer, recomputes speed, moves the map icon, and removes enemies that leave the
 * camera box. Once HP is below 0, Update explodes the enemy and calls Killed, which pays score and
 * coins, handles boss rewards and calls Die to unregister from EnemyManager. Unity's Reset message
 * fills ent and bar, and SetMaxHP must run before Start, because Start copies maxHP into HP.
 */
using UnityEngine;

[System.Serializable]
public class Enemy : MonoBehaviour
{
    public float HP;
    protected AudioManager am;
    protected ScoreManager sm;
    protected EnemyManager em;

    /// <summary>
    /// speed is rebuilt from this every Update: originSpeed times speedFactor, and times 0.4 more
    /// while freezing.
    /// </summary>
    protected float originSpeed;
    float speedFactor;
    float speed;

    protected int score;
    protected int coins;

    protected float maxHP;
    protected float hitHurt;

    public bool ghost;
    public bool boss;

    /// <summary>
    /// A freeze lasts this many seconds after the most recent Freeze hit, because each such hit
    /// zeroes freezeToggle.
    /// </summary>
    float freezeInterval;
    
    [HideInInspector]
    public EnemyType type;
    public HPbar bar;
    [HideInInspector]
    public Entity ent;

    //othes//
    protected float freezeToggle;
    protected bool freezing;

    public Transform icon;

    public GameObject boom;
    public GameObject boom_coin;

    public GameObject destroyParts;

    protected bool arrived;
    public ParticleEmitter smoke;

    public Enemy()
    {
        HP = 1000;
        speedFactor = 1f;
        speed = 10f;
        freezeInterval = 0.8f;
    }

	public virtual int Score
	{
		get { return score;}
		set { score = value; }
	}

	public virtual int Coins
	{
		get { return coins;}
		set { coins = value; }
	}

	public virtual void DisableWeapon()
	{
        
	}

	public virtual void EnableWeapon()
	{
        
	}

    public virtual float GetHitHurt()
    {
        return hitHurt;
    }

	public virtual void SetMaxHP(float _maxHP)
	{
        HP = _maxHP;
        maxHP = _maxHP;
	}

    public GameObject[] levelsObj;
    public exSprite[] graphics;
    /// <summary>
    /// Set to 1 by Flash and reduced by 5 per second in Update, so a hit flash fades from red to
    /// white over 0.2 s.
    /// </summary>
    protected float colorLerp;
    public virtual void Flash()
    {
        colorLerp = 1;
    }

    public virtual void UpdateColor()
    {
        for (int i = 0; i < graphics.Length; i++)
        {
            graphics[i].color = Color.Lerp(Color.white, Color.red, colorLerp);
        }
    }

    public virtual void SetColor(Color _color)
    {
        for (int i = 0; i < graphics.Length; i++)
        {
            graphics[i].color = _color;
        }
    }
	public virtual void Awake()
	{
        sm = ScoreManager.Instance();
        am = AudioManager.Instance();
        em = EnemyManager.Instance();
	}

	public virtual void Start()
	{
        // If SetMaxHP was not called first, both HP and maxHP are 0 here.
        HP = maxHP;
        if (bar != null)
        {
            bar.SetValue(HP / maxHP);
            // A non-boss bar starts hidden and is only shown by Hurt.
            if (!boss)
                bar.transform.parent.gameObject.SetActive(false);
        }
	}

	public virtual void Reset()
	{
        ent = GetComponent(typeof(Entity)) as Entity;
        
        bar = GetComponentInChildren(typeof(HPbar)) as HPbar;
	}

	public virtual void SetSpeedFactor(float _speedFactor)
	{
        speedFactor = _speedFactor;
	}

	public virtual void SetOriginSpeed(float _orginSpeed)
	{
        originSpeed = _orginSpeed;
	}

	public virtual float GetSpeed()
	{
        return speed;
	}

    public GameObject deadbody;

    public GameObject preview;
    public CrashBody crash;
	public virtual bool CheckDistance()
	{
        EnemyManager em = EnemyManager.Instance();
        PlayerController player = PlayerController.Instance();
        float distance = transform.position.x - player.transform.position.x;
        // True when the enemy is more than em.startDist ahead of the player on x; for example,
        // with startDist 1000 an enemy 1500 ahead ignores hits.
        return (distance <= em.startDist ? false : true);
    }

	public virtual void Hurt(float _damage, HurtType _type, WeaponType _weapon)
	{
        if (CheckDistance())
            return;

        // No damage is taken while the game is paused.
        if (Time.timeScale == 0)
            return;

        float finalDamage = 1;

        if (_type == HurtType.Freeze)
        {
            freezeToggle = 0;
            freezing = true;
            if (!frozen)
            {
                frozen = true;
                MissionManager.Instance().ReportFreezeEnemy(type);
            }
            // The freeze tint is light blue (100, 200, 255 out of 255); freeze hits do not flash.
            SetColor(new Color(100.0f / 255.0f, 200.0f / 255.0f, 1));
        }
        else
        {
            if (!freezing)
                Flash();
        }
        
        // freezing is already set for the Freeze hit itself, so it counts double too; for example,
        // 10 damage removes 20 HP.
        if (freezing)
            finalDamage = 2;
        else
            finalDamage = 1;

        float lastHP = HP;
        if (!(_type == HurtType.Explosion && _weapon == WeaponType.BarrageLauncher))
        {
            HP = HP - _damage * finalDamage;
        }
        if (bar != null)
            bar.SetValue(HP / maxHP);

        // ScoreManager receives the raw _damage, not the doubled amount.
        ScoreManager.Instance().Damage(_damage, _type);

        // The bar is shown for enemies with maxHP over 200 that have one.
        if (!(maxHP <= 200) && bar != null)
        {
            bar.transform.parent.gameObject.SetActive(true);
        }

        // Fires when this hit crosses 30% of maxHP. With maxHP 1000, HP 350 and a 100 hit, HP
        // becomes 250 < 300 while 350 > 300, so the damage explosion plays and smoke starts.
        if (HP < 0.3f * maxHP && HP + _damage * finalDamage > 0.3f * maxHP)
        {
            DamageExplode();
            if (smoke != null)
                smoke.emit = true;
        }

        // The kill is reported here by weapon by the hit that takes HP to 0 or below, but death
        // itself is handled in Update once HP < 0, so HP of exactly 0 reports and does not die.
        if (HP <= 0 && lastHP > 0)
        {
            MissionManager.Instance().ReportEnemyKilledWithWeapon(type, _weapon);
        }
	}

	public virtual void SetCoinsFactor(float _coinsFactor)
	{
        // The cast truncates, so 7 coins with a factor of 1.5 give 10.
        coins = (int)(coins * _coinsFactor);
	}

    public virtual void LevelUp(float _level)
    {
        // Entries 0 through the floored level are active, and the rest are inactive. For example,
        // 1.7 turns on entries 0 and 1. Negative levels act as 0, and null entries are skipped.
        int level = (int)Mathf.Floor(_level);
        if (level < 0)
            level = 0;

        for (int i = 0; i < levelsObj.Length; i++)
        {
            if (i <= level)
            {
                if (levelsObj[i] != null)
                    levelsObj[i].SetActive(true);
            }
            else
            {
                if (levelsObj[i] != null)
                    levelsObj[i].SetActive(false);
            }
        }
    }

	public virtual void OnDestroy()
	{
        // The map icon is a separate object, so it must be removed along with the enemy.
        if (icon != null)
            Destroy(icon.gameObject);
	}

    public virtual void Die()
    {
        // A boss death switches the music back to gameBGM and sends the player back to running.
        if (boss)
        {
            GameManager.Instance().bgm.Stop();
            GameManager.Instance().bgm.clip = GameManager.Instance().gameBGM;
            GameManager.Instance().bgm.Play();

            PlayerController.Instance().bossBattle = false;
            PlayerController.Instance().Run();
        }

        em.RemoveEnemy(this);
    }

    /// <summary>
    /// Latched on the first Freeze hit so the freeze mission report is sent once per enemy; nothing
    /// here clears it.
    /// </summary>
    bool frozen;
	public virtual void Killed()
	{
        sm.AddScore(score);
        sm.AddCoins(coins);

        PlayerController.Instance().ReactEnemyKilled();

        sm.AddChain();

        if (boom_coin != null)
        {
            Instantiate(boom_coin, ent.myTransform.position, Quaternion.identity);
            if (type == EnemyType.BunesShip || boss)
                am.PlaySFX(am.moneyClip[1]);
            else
                am.PlaySFX(am.moneyClip[0]);
        }

        if (boss)
        {
            ChestManager.Instance().AddChestByEnemyBoss(type);
            MenuSystem.Instance().inGameUI.OnChestAdd(ent.myTransform);
        }
        Die();
        MissionManager.Instance().ReportEnemyKilled(type);
        // Counts as a frozen kill only if the freeze is still running at death.
        if (freezing)
            MissionManager.Instance().ReportEnemyFrozenKilled(type);
    }

	public virtual void Update()
	{
        if (ent.alive)
        {
            if (colorLerp > 0)
            {
                colorLerp -= TimerController.deltaTime * 5;
                if (colorLerp <= 0)
                {
                    colorLerp = 0;
                    UpdateColor();
                }
                else
                {
                    UpdateColor();
                }
            }

            // Leaving the box (more than 1200 behind or 2500 ahead of the camera on x, or beyond
            // 800 in y) counts as an escape: the chain resets and the enemy is removed without
            // rewards.
            if (ent.myTransform.position.x - Camera.main.transform.position.x < -1200 || ent.myTransform.position.y < -800 || ent.myTransform.position.y > 800 || ent.myTransform.position.x - Camera.main.transform.position.x > 2500)
            {
                MissionManager.Instance().ReportEnemyRun();
                ScoreManager.Instance().ResetChain();
                Die();
            }

            //Map icon

            if (icon != null)
            {
                Vector3 iconPos = icon.localPosition;
                // Maps level position to the minimap; for example, local x 0 gives icon x 3200 /
                // 6.88, about 465, and local y 150 gives icon y 10.
                iconPos.x = (ent.myTransform.localPosition.x + 3200) / 6.88f;
                icon.localPosition = iconPos;
                iconPos = icon.localPosition;
                iconPos.y = ent.myTransform.localPosition.y / 15;
                icon.localPosition = iconPos;
            }

            if (freezing)
            {
                if (freezeToggle < freezeInterval)
                    freezeToggle += TimerController.deltaTime;
                else
                {
                    freezeToggle = 0;
                    freezing = false;
                    SetColor(Color.white);
                }

                speed = originSpeed * speedFactor * 0.4f;
            }
            else
            {
                speed = originSpeed * speedFactor;
            }

            // HP is clamped to 0 so the bar shows empty, and alive turns false, so this block and
            // Killed run once.
            if (HP < 0)
            {
                HP = 0;

                GameObject ins = Explode();

                if (deadbody != null)
                {
                    deadbody.transform.parent = ins.transform;
                    Entity entity = ins.AddComponent(typeof(Entity)) as Entity;
                    // The body is parented under the explosion instance, which falls under an
                    // added Entity with acceleration -3 (times 60 per second).
                    entity.acceleration.y = -3.0f;
                }

                ent.alive = false;

                Killed();
            }

            if (bar != null)
                bar.SetValue(HP / maxHP);
        }
	}

	public virtual void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.CompareTag("Shield") && !ghost)
            HP = -1;
	}

    public virtual void StopPath()
    {
        // Swaps scripted path movement for an UpDownPath component.
        Destroy(GetComponent(typeof(CustomPath)));
        gameObject.AddComponent(typeof(UpDownPath));
    }

    public virtual void DamageExplode()
    {
        am.PlaySFX(am.explosion[Random.Range(0, am.explosion.Length)]);
        if (boom != null)
        {
            Instantiate(boom, ent.myTransform.position + new Vector3(0, 0, -1), Quaternion.identity);
        }
    }
    public virtual GameObject Explode()
    {
        am.PlaySFX(am.explosion[Random.Range(0, am.explosion.Length)]);
        GameObject ins = null;
        if (boom != null)
        {
            ins = Instantiate(boom, ent.myTransform.position + new Vector3(0, 0, -1), Quaternion.identity) as GameObject;
        }

        if (crash != null)
            crash.Crash(ent.GetVelocity(), Random.Range(1, 1.5f));

        if (destroyParts != null)
        {
            // Debris always spawns while EnemyManager has a mouthTarget, and otherwise half of the
            // time.
            if (EnemyManager.Instance().mouthTarget != null)
            {   
                Instantiate(destroyParts, ent.myTransform.position, Quaternion.identity);
            }else if (Random.value >= 0.5f)
            {
                Instantiate(destroyParts, ent.myTransform.position, Quaternion.identity);
            }
        }

        return ins;
    }
}
