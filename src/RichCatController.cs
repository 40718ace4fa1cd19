using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rich cat: its guard's attack (RichCatGuardAnimation.Attack, the animation's event) launches
/// coins (CoinsBullet) in an arc at the enemy. Spent coins wait, hidden, to be thrown again.
/// </summary>
public class RichCatController : CatController
{
	public GameObject coinPrefab;
	public RichCatGuardAnimation guard;
	public int coinsPerShot = 2;
	
	[HideInInspector] public Vector3 targetPos;
	List<CoinsBullet> coins = new List<CoinsBullet>();
	
	public override void SetLevel (int _level)
	{
		base.SetLevel(_level);
		coinsPerShot = 2 + _level / 3;
	}
	
	public override void Attack (Enemy _target)
	{
		targetPos = _target.transform.position;
		
		Animator guardAnim = guard.GetComponent(typeof(Animator)) as Animator;
		if (guardAnim != null)
			guardAnim.Play("Attack");
		// No animation runs here to send the event: the attack frame comes at once.
		guard.Attack();
	}
	
	public virtual void LaunchShell ()
	{
		for (int i = 0; i < coinsPerShot; i++)
		{
			CoinsBullet coin = GetCoin();
			coin.Init(guard.transform);
			coin.SetDamage(damage);
			coin.SetTargetPos(targetPos);
		}
	}
	
	CoinsBullet GetCoin ()
	{
		for (int i = 0; i < coins.Count; i++)
		{
			if (coins[i] != null && !coins[i].gameObject.activeSelf)
				return coins[i];
		}
		
		CoinsBullet coin = ((GameObject)Instantiate(coinPrefab)).GetComponent(typeof(CoinsBullet)) as CoinsBullet;
		coins.Add(coin);
		return coin;
	}
	
	public virtual void OnDestroy ()
	{
		for (int i = 0; i < coins.Count; i++)
		{
			if (coins[i] != null)
				Destroy(coins[i].gameObject);
		}
	}
}
