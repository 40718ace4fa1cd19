using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The game's data and the player's progress. The start fills the data from Resources/ (Player,
/// Ships, Ranks, LevelExp, LevelBonus, Items); Awake then lays the saved progress over it from
/// PlayerPrefs. A fresh save keeps the data as it is: a new player.
/// </summary>
public class Database : MonoBehaviour
{
	public const int MAX_MOOD = 100;
	// Cats lose one mood point per this many seconds.
	public const int MOOD_INTERVAL = 3600;
	
	static Database instance;
	
	public Player player;
	public ShipData[] ships;
	public Rank[] rank;
	// Non-zero while a tutorial is still to be done; tutorials[0] also drives the option checkbox.
	public int[] tutorials = new int[] {1, 1, 1, 1, 1, 1, 1, 1};
	// levelExp[n] is the exp that takes level n + 1 to level n + 2.
	public int[] levelExp;
	// levelBonus[n] is given on reaching level n + 1.
	public LevelBonus[] levelBonus;
	public Item[] items;
	
	public GameObject boomCoins;
	
	public static Database Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(Database)) as Database;
		return instance;
	}
	
	public virtual void Awake ()
	{
		Load();
	}
	
	public virtual void Start ()
	{
		UnlockManager.Instance().SetRankUpFunc();
	}
	
	public static long GetTimeSeconds ()
	{
		return (long)(DateTime.UtcNow - new DateTime(2014, 11, 1)).TotalSeconds;
	}
	
	#region Save
	public virtual void Save ()
	{
		PlayerPrefs.SetString("Player", XmlSaver.SerializeObject(player, typeof(Player)));
		
		// One key a cat: "level,state,newGet,mood"; one a ship: "level,state,newGet;team;subships".
		Weapon[] weapons = WeaponManager.Instance().weapons;
		for(int i = 0; i < weapons.Length; i++)
		{
			Weapon w = weapons[i];
			PlayerPrefs.SetString("Cat" + i, string.Format("{0},{1},{2},{3}", w.level, (int)w.itemState, w.newGet, w.mood));
		}
		
		for(int i = 0; i < ships.Length; i++)
		{
			ShipData s = ships[i];
			PlayerPrefs.SetString("Ship" + i, string.Format("{0},{1},{2};{3};{4}", s.level, (int)s.itemState, s.newGet ? 1 : 0,
				string.Join(",", s.team.weapons), s.subships == null ? string.Empty : string.Join(",", s.subships)));
		}
		
		PlayerPrefs.Save();
	}
	
	public virtual void SaveTutorial ()
	{
		for(int i = 0; i < tutorials.Length; i++)
			PlayerPrefs.SetInt("Tutorial" + i, tutorials[i]);
		
		PlayerPrefs.Save();
	}
	
	public virtual void SaveOption ()
	{
		PlayerPrefs.SetFloat("BgmVol", AudioManager.bgmVol);
		PlayerPrefs.SetFloat("FxVol", AudioManager.fxVol);
		PlayerPrefs.SetFloat("MenuVol", AudioManager.menuVol);
		PlayerPrefs.SetFloat("VoiceVol", AudioManager.voiceVol);
		PlayerPrefs.Save();
	}
	
	public virtual void Load ()
	{
		if(PlayerPrefs.HasKey("Player"))
			player = XmlSaver.DeserializeObject(PlayerPrefs.GetString("Player"), typeof(Player)) as Player;
		
		Weapon[] weapons = WeaponManager.Instance().weapons;
		for(int i = 0; i < weapons.Length; i++)
		{
			if(!PlayerPrefs.HasKey("Cat" + i))
				continue;
			
			int[] values = ParseInts(PlayerPrefs.GetString("Cat" + i));
			weapons[i].level = values[0];
			weapons[i].itemState = (ItemState)values[1];
			weapons[i].newGet = values[2];
			weapons[i].mood = values[3];
		}
		
		for(int i = 0; i < ships.Length; i++)
		{
			if(!PlayerPrefs.HasKey("Ship" + i))
				continue;
			
			string[] parts = PlayerPrefs.GetString("Ship" + i).Split(';');
			int[] values = ParseInts(parts[0]);
			ships[i].level = values[0];
			ships[i].itemState = (ItemState)values[1];
			ships[i].newGet = values[2] == 1;
			ships[i].team.weapons = ParseEnums<WeaponType>(parts[1]);
			ships[i].subships = ParseEnums<SubshipType>(parts[2]);
		}
		
		for(int i = 0; i < tutorials.Length; i++)
			tutorials[i] = PlayerPrefs.GetInt("Tutorial" + i, tutorials[i]);
		
		AudioManager.bgmVol = PlayerPrefs.GetFloat("BgmVol", AudioManager.bgmVol);
		AudioManager.fxVol = PlayerPrefs.GetFloat("FxVol", AudioManager.fxVol);
		AudioManager.menuVol = PlayerPrefs.GetFloat("MenuVol", AudioManager.menuVol);
		AudioManager.voiceVol = PlayerPrefs.GetFloat("VoiceVol", AudioManager.voiceVol);
	}
	
	static int[] ParseInts (string _text)
	{
		return Array.ConvertAll(_text.Split(','), int.Parse);
	}
	
	static T[] ParseEnums<T> (string _text) where T : struct
	{
		if(_text == string.Empty)
			return new T[0];
		
		string[] names = _text.Split(',');
		T[] values = new T[names.Length];
		for(int i = 0; i < names.Length; i++)
			values[i] = (T)Enum.Parse(typeof(T), names[i]);
		
		return values;
	}
	#endregion
	
	#region Coins, fish, stamina
	public virtual void AddCoins (int _coins)
	{
		player.AddCoins(_coins);
		Save();
	}
	
	public virtual void AddFish (int _fish)
	{
		player.AddFish(_fish);
		Save();
	}
	
	public virtual void AddStamina (int _stamina)
	{
		player.stamina += _stamina;
	}
	#endregion
	
	#region Player level
	public virtual int GetPlayerLevel ()
	{
		return player.level;
	}
	
	public virtual int GetPlayerMaxLevel ()
	{
		return levelExp.Length + 1;
	}
	
	public virtual int GetLevelExpByLevel (int _level)
	{
		return levelExp[Mathf.Clamp(_level - 1, 0, levelExp.Length - 1)];
	}
	
	public virtual int GetCurLevelExp ()
	{
		return GetLevelExpByLevel(player.level);
	}
	
	public virtual float GetLevelProgress (int _exp, int _level)
	{
		return (float)_exp / GetLevelExpByLevel(_level);
	}
	
	public virtual float GetPlayerLevelProgress ()
	{
		if(player.level >= GetPlayerMaxLevel())
			return 1;
		
		return GetLevelProgress(player.exp, player.level);
	}
	
	public virtual LevelBonus GetLevelBonus (int _level)
	{
		return levelBonus[Mathf.Clamp(_level - 1, 0, levelBonus.Length - 1)];
	}
	
	/// <summary>
	/// Each level reached takes its exp from the pool and gives its bonus fish and coins.
	/// </summary>
	public virtual void AddLevelExp (int _exp)
	{
		player.exp += _exp;
		
		while(player.level < GetPlayerMaxLevel() && player.exp >= GetCurLevelExp())
		{
			player.exp -= GetCurLevelExp();
			player.level++;
			
			LevelBonus bonus = GetLevelBonus(player.level);
			player.AddFish(bonus.fish);
			player.AddCoins(bonus.coins);
		}
		
		if(player.level >= GetPlayerMaxLevel())
			player.exp = 0;
	}
	#endregion
	
	#region Rank
	/// <summary>
	/// The number of ranks whose point the distance has reached.
	/// </summary>
	public virtual int GetRankByPoints (int _distance)
	{
		int count = 0;
		
		while(count < rank.Length && _distance >= rank[count].point)
			count++;
		
		return count;
	}
	
	/// <summary>
	/// How far the distance has gone from the last rank reached to the next, 0 to 1.
	/// </summary>
	public virtual float GetRankProgress (int _distance)
	{
		int next = GetRankByPoints(_distance);
		
		if(next >= rank.Length)
			return 1;
		
		int from = next > 0 ? rank[next - 1].point : 0;
		return (float)(_distance - from) / (rank[next].point - from);
	}
	#endregion
	
	#region Stages
	public virtual Level GetStage (int _stageIndex)
	{
		return EnemyManager.Instance().levels[_stageIndex];
	}
	
	public virtual int GetCurStageIndex ()
	{
		return player.curStage;
	}
	
	public virtual void SetCurStage (int _stageIndex)
	{
		player.curStage = _stageIndex;
	}
	
	public virtual Level GetCurStage ()
	{
		return GetStage(player.curStage);
	}
	
	public virtual string GetCurStageName ()
	{
		return Language.Get(string.Format("Level{0}_Name", player.curStage), "Level");
	}
	#endregion
	
	#region Ships and cats
	public virtual ShipData GetShipByID (int _id)
	{
		for(int i = 0; i < ships.Length; i++)
		{
			if(ships[i].id == _id)
				return ships[i];
		}
		
		return null;
	}
	
	public virtual ShipData GetCurShip ()
	{
		return GetShipByID(player.curShip);
	}
	
	public virtual CatTeam GetCurTeam ()
	{
		return GetCurShip().team;
	}
	
	public virtual void ShipUnlock (int _shipID)
	{
		ShipData ship = GetShipByID(_shipID);
		ship.itemState = ItemState.Bought;
		ship.newGet = true;
	}
	
	public virtual bool ShipIsMaxLevel (int _shipID)
	{
		ShipData ship = GetShipByID(_shipID);
		return ship.level >= ship.maxLevel;
	}
	
	/// <summary>
	/// A blueprint in the bag gives its ship, when owned and not at max level, one level.
	/// </summary>
	public virtual bool CanUpgradeShipWithBlueprint (string _itemID)
	{
		Item item = GetItemData(_itemID).item;
		ShipData ship = GetShipByID(item.shipID);
		
		return ship.itemState == ItemState.Bought && ship.level < ship.maxLevel && ItemManager.Instance().GetItemNumInBag(item) > 0;
	}
	
	public virtual void CatUnlock (WeaponType _weapon)
	{
		Weapon weapon = WeaponManager.Instance().weapons[(int)_weapon];
		weapon.itemState = ItemState.Bought;
		weapon.newGet = 1;
		Save();
	}
	
	/// <summary>
	/// Owned cats grow sad with time: one mood point per MOOD_INTERVAL since the last update.
	/// </summary>
	public virtual void UpdateCatsMood ()
	{
		long now = GetTimeSeconds();
		
		if(player.moodTime == 0)
			player.moodTime = now;
		
		int drop = (int)((now - player.moodTime) / MOOD_INTERVAL);
		if(drop <= 0)
			return;
		
		player.moodTime += (long)drop * MOOD_INTERVAL;
		
		Weapon[] weapons = WeaponManager.Instance().weapons;
		for(int i = 0; i < weapons.Length; i++)
		{
			if(weapons[i].itemState == ItemState.Bought)
				weapons[i].mood = Mathf.Max(0, weapons[i].mood - drop);
		}
		
		Save();
	}
	#endregion
	
	#region Items
	public virtual ItemData GetItemData (string _itemID)
	{
		for(int i = 0; i < items.Length; i++)
		{
			if(items[i].itemID == _itemID)
			{
				ItemData data = new ItemData();
				data.item = items[i];
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// A cat toy is owned with its cat, a blueprint with its ship, any other item while one is in
	/// the bag.
	/// </summary>
	public virtual bool ItemIsOwned (string _itemID)
	{
		Item item = GetItemData(_itemID).item;
		
		if(item.type == ItemType.Fossil)
			return WeaponManager.Instance().GetState(item.catType) == ItemState.Bought;
		
		if(item.type == ItemType.Blueprint)
		{
			ShipData ship = GetShipByID(item.shipID);
			return ship != null && ship.itemState == ItemState.Bought;
		}
		
		return ItemManager.Instance().GetItemNumInBag(item) > 0;
	}
	#endregion
}

/// <summary>
/// The player's progress (starting values in Resources/Player). exp is the exp gathered towards
/// the next level; rank counts the ranks reached by distance.
/// </summary>
[Serializable]
public class Player
{
	public int coins;
	public int fish;
	public int exp;
	public int level = 1;
	public int distance;
	public int rank;
	public int curShip;
	public int curStage;
	// Bit n set when present pack n is claimed.
	public int presentInfo;
	public int stamina;
	public long staminaTime;
	public long moodTime;
	// Fish earned from ranks, and coins and fish spent on ships.
	public int fishGet;
	public int fishSpend;
	public int expSpend;
	public List<Item> itemsData = new List<Item>();
	
	public virtual int GetCoins ()
	{
		return coins;
	}
	
	public virtual int GetFish ()
	{
		return fish;
	}
	
	public virtual void AddCoins (int _coins)
	{
		coins += _coins;
	}
	
	public virtual void AddFish (int _fish)
	{
		fish += _fish;
	}
	
	public virtual int GetLevelExp ()
	{
		return exp;
	}
	
	public virtual int GetDistance ()
	{
		return distance;
	}
	
	/// <summary>
	/// Each rank whose point the new distance reaches is counted and its func called.
	/// </summary>
	public virtual void SetDistance (int _distance)
	{
		Rank[] ranks = Database.Instance().rank;
		distance = _distance;
		
		while(rank < ranks.Length && distance >= ranks[rank].point)
		{
			Rank reached = ranks[rank];
			rank++;
			
			if(reached.func != null)
				reached.func();
		}
	}
}

/// <summary>
/// A ship (data file Resources/Ships): bought for coins and fish, needs cats owned cats, carries
/// its team and subships. Levels run from 0 to maxLevel like a cat's.
/// </summary>
[Serializable]
public class ShipData : Upgradable
{
	public int id;
	public string name;
	public string description;
	public int cats;
	public int coins;
	public int fish;
	public int requireLevel;
	public bool newGet;
	public CatTeam team;
	public SubshipType[] subships;
	
	public virtual int GetSubShipNum (SubshipType _type)
	{
		int num = 0;
		
		if(subships != null)
		{
			for(int i = 0; i < subships.Length; i++)
			{
				if(subships[i] == _type)
					num++;
			}
		}
		
		return num;
	}
}

[Serializable]
public class CatTeam
{
	public WeaponType[] weapons;
}

[Serializable]
public class LevelBonus
{
	[XmlAttribute]
	public int fish;
	[XmlAttribute]
	public int coins;
}
