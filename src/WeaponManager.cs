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
/// One cat.
/// </summary>
[Serializable]
public class Weapon : Upgradable
{
	public string name;
	// 1 while the cat is newly got and not yet seen.
	public int newGet;
	public int mood = Database.MAX_MOOD;
	
	// Scene object shown by CatUpgradePanel for this cat; set by the start.
	[XmlIgnore]
	public GameObject upgradeMenu;
	
	public virtual void SetLevel (int _level)
	{
		level = Mathf.Clamp(_level, 0, maxLevel);
	}
}

/// <summary>
/// A cat or a ship: levels run from 0 to maxLevel; levelupCosts[n] is the price of going from
/// level n to n + 1.
/// </summary>
[Serializable]
public class Upgradable
{
	public ItemState itemState;
	public int level;
	public int maxLevel;
	public LevelupCost[] levelupCosts;
	
	public virtual int GetLevel ()
	{
		return level;
	}
	
	public virtual void Levelup ()
	{
		level = Mathf.Min(level + 1, maxLevel);
	}
	
	public virtual LevelupCost GetLevelupCost ()
	{
		return levelupCosts[Mathf.Clamp(level, 0, levelupCosts.Length - 1)];
	}
	
	/// <summary>
	/// How many level-ups in a row the player's coins and fish pay for now; 0 for one not owned.
	/// </summary>
	public virtual int GetAvailableLevelUpTimes ()
	{
		if(itemState != ItemState.Bought)
			return 0;
		
		Player player = Database.Instance().player;
		int coins = player.GetCoins();
		int fish = player.GetFish();
		int times = 0;
		
		for(int lv = level; lv < maxLevel && lv < levelupCosts.Length; lv++)
		{
			if(coins < levelupCosts[lv].coins || fish < levelupCosts[lv].fish)
				break;
			
			coins -= levelupCosts[lv].coins;
			fish -= levelupCosts[lv].fish;
			times++;
		}
		
		return times;
	}
}

[Serializable]
public class LevelupCost
{
	[XmlAttribute]
	public int coins;
	[XmlAttribute]
	public int fish;
}
