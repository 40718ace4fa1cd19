using System;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The cats. weapons holds one entry per WeaponType, in enum order (data file Resources/Cats).
/// </summary>
public class WeaponManager : MonoBehaviour
{
	static WeaponManager instance;
	
	public Weapon[] weapons;
	
	// The team taken into play.
	public Weapon[] equipedWeapon;
	
	public static WeaponManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(WeaponManager)) as WeaponManager;
		return instance;
	}
	
	/// <summary>
	/// The number of cats the player owns.
	/// </summary>
	public virtual int GetCatCount ()
	{
		int count = 0;
		
		for(int i = 0; i < weapons.Length; i++)
		{
			if(weapons[i].itemState == ItemState.Bought)
				count++;
		}
		
		return count;
	}
	
	public virtual ItemState GetState (WeaponType _weapon)
	{
		return weapons[(int)_weapon].itemState;
	}
}

/// <summary>
/// One cat. Levels run from 0 to maxLevel; levelupCosts[n] is the price of going from level n
/// to n + 1.
/// </summary>
[Serializable]
public class Weapon
{
	public string name;
	public int level;
	public int maxLevel;
	public ItemState itemState;
	// 1 while the cat is newly got and not yet seen.
	public int newGet;
	public int mood = Database.MAX_MOOD;
	public LevelupCost[] levelupCosts;
	
	// Scene object shown by CatUpgradePanel for this cat; set by the start.
	[XmlIgnore]
	public GameObject upgradeMenu;
	
	public virtual int GetLevel ()
	{
		return level;
	}
	
	public virtual void SetLevel (int _level)
	{
		level = Mathf.Clamp(_level, 0, maxLevel);
	}
	
	public virtual void Levelup ()
	{
		SetLevel(level + 1);
	}
	
	public virtual LevelupCost GetLevelupCost ()
	{
		return levelupCosts[Mathf.Clamp(level, 0, levelupCosts.Length - 1)];
	}
	
	/// <summary>
	/// How many level-ups in a row the player's coins and fish pay for now; 0 for a cat not owned.
	/// </summary>
	public virtual int GetAvailableLevelUpTimes ()
	{
		if(itemState != ItemState.Bought)
			return 0;
		
		return LevelupCost.GetAvailableTimes(levelupCosts, level, maxLevel);
	}
}

[Serializable]
public class LevelupCost
{
	[XmlAttribute]
	public int coins;
	[XmlAttribute]
	public int fish;
	
	public static int GetAvailableTimes (LevelupCost[] _costs, int _level, int _maxLevel)
	{
		Player player = Database.Instance().player;
		int coins = player.GetCoins();
		int fish = player.GetFish();
		int times = 0;
		
		for(int lv = _level; lv < _maxLevel && lv < _costs.Length; lv++)
		{
			if(coins < _costs[lv].coins || fish < _costs[lv].fish)
				break;
			
			coins -= _costs[lv].coins;
			fish -= _costs[lv].fish;
			times++;
		}
		
		return times;
	}
}
