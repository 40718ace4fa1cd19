using UnityEngine;

/// <summary>
/// A cat of the team at its post on the ship. Every interval it picks the nearest enemy in reach
/// and attacks: a direct hit of its damage, or a shell (DragonBall) fired at the enemy, with a
/// blast where it aims when it has one. Its damage grows with its level.
/// </summary>
public class CatController : MonoBehaviour
{
	public WeaponType weaponType;
	public HurtType hurtType = HurtType.Shell;
	public float baseDamage = 40;
	public float damagePerLevel = 10;
	public float interval = 1;
	
	public GameObject shellPrefab;
	public GameObject blastPrefab;
	public exSpriteFont text;
	public Animator anim;
	
	[HideInInspector] public float damage;
	[HideInInspector] public int level;
	
	protected float toggle;
	protected float textTime;
	
	public virtual void SetLevel (int _level)
	{
		level = _level;
		damage = baseDamage + damagePerLevel * _level;
	}
	
	public virtual void Update ()
	{
		if (textTime > 0)
		{
			textTime -= TimerController.deltaTime;
			if (textTime <= 0)
				text.gameObject.SetActive(false);
		}
		
		PlayerController player = PlayerController.Instance();
		if (player == null || !player.alive)
			return;
		
		toggle += TimerController.deltaTime;
		if (toggle < interval)
			return;
		
		Enemy target = EnemyManager.Instance().GetTarget(transform.position);
		if (target == null)
			return;
		
		toggle = 0;
		Attack(target);
	}
	
	public virtual void Attack (Enemy _target)
	{
		if (anim != null)
			anim.Play("Attack");
		
		if (shellPrefab != null)
		{
			DragonBall ball = ((GameObject)Instantiate(shellPrefab)).GetComponent(typeof(DragonBall)) as DragonBall;
			ball.damage = damage;
			ball.SetToDestroy();
			ball.Reset(transform);
			// Aimed straight at the enemy.
			Vector3 way = _target.transform.position - transform.position;
			way.z = 0;
			ball.ent.velocity = way.normalized * ball.speed;
		}
		else
			_target.Hurt(damage, hurtType, weaponType);
		
		if (blastPrefab != null)
			Instantiate(blastPrefab, _target.transform.position, Quaternion.identity);
	}
	
	/// <summary>
	/// Shows _text over the cat for _time seconds; without _force it doesn't cover a text shown.
	/// </summary>
	public virtual void ShowText (string _text, float _time, bool _force)
	{
		if (!_force && textTime > 0)
			return;
		
		text.gameObject.SetActive(true);
		text.text = _text;
		textTime = _time;
	}
}
