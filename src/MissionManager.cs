using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniParseJSON;

/// <summary>
/// The current stage's missions: loads them with their saved clear state, counts the run's
/// progress from the reports of Enemy and ScoreManager, and after the run records and rewards the
/// missions it cleared. curMissionIndex counts the missions cleared so far, over all stages.
/// </summary>
public class MissionManager : MonoBehaviour
{
	static MissionManager instance;
	
	[HideInInspector]
	public int curMissionIndex;
	// Icons by EMissionType.
	public GameObject[] missionIcons;
	
	Level curLevel;
	List<MissionDetail> curMissions;
	int chain;
	
	public static MissionManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(MissionManager)) as MissionManager;
		return instance;
	}
	
	public virtual void Awake ()
	{
		curMissionIndex = PlayerPrefs.GetInt("MissionIndex", 0);
	}
	
	/// <summary>
	/// The stage's missions start a run at no progress; the stage's items become the ones to
	/// buy before departure.
	/// </summary>
	public virtual void LoadMission (Level _level)
	{
		curLevel = _level;
		curMissions = new List<MissionDetail>(_level.missions);
		chain = 0;
		
		for (int i = 0; i < curMissions.Count; i++)
		{
			curMissions[i].progress = 0;
			curMissions[i].clear = PlayerPrefs.GetInt(ClearKey(i), 0) == 1;
		}
		
		ItemManager im = ItemManager.Instance();
		im.itemsUsedInLevel.Clear();
		for (int i = 0; i < _level.items.Length; i++)
		{
			ItemData data = Database.Instance().GetItemData(_level.items[i]);
			if (data != null)
				im.itemsUsedInLevel.Add(data.item);
		}
	}
	
	string ClearKey (int _index)
	{
		return "MissionClear" + curLevel.name + "_" + _index;
	}
	
	public virtual List<MissionDetail> GetCurMissions ()
	{
		UpdateScoreMissions();
		return curMissions;
	}
	
	/// <summary>
	/// The first mission not cleared yet; the last one once all are.
	/// </summary>
	public virtual MissionDetail GetCurMission ()
	{
		if (curMissions == null || curMissions.Count == 0)
			return null;
		
		for (int i = 0; i < curMissions.Count; i++)
		{
			if (!curMissions[i].IsClear())
				return curMissions[i];
		}
		return curMissions[curMissions.Count - 1];
	}
	
	public virtual string GetCurMissionDescription ()
	{
		MissionDetail mission = GetCurMission();
		return mission == null ? string.Empty : GetMissionDescription(mission);
	}
	
	public virtual GameObject GetCurMissionIcon ()
	{
		MissionDetail mission = GetCurMission();
		if (mission == null || missionIcons == null || (int)mission.type >= missionIcons.Length)
			return null;
		return missionIcons[(int)mission.type];
	}
	
	/// <summary>
	/// The text of "Mission.Mission_<type>" with the goal as {0}; a kill of an enemy type reads
	/// "Mission_Kill_<enemy>", a kill with a cat gets the cat's name as {1}.
	/// </summary>
	public virtual string GetMissionDescription (MissionDetail _mission)
	{
		string key = "Mission_" + _mission.type;
		string cat = string.Empty;
		
		if (_mission.type == EMissionType.KillEnemyType)
			key = "Mission_Kill_" + _mission.enemyType;
		else if (_mission.type == EMissionType.KillWithWeapon && _mission.weaponType != WeaponType.None)
			cat = Language.Get(WeaponManager.Instance().weapons[(int)_mission.weaponType].name + "_Name", "Cats");
		
		return string.Format(Language.Get(key, "Mission"), _mission.goal, cat);
	}
	
	void Count (EMissionType _type, bool _match)
	{
		if (curMissions == null || !_match)
			return;
		
		for (int i = 0; i < curMissions.Count; i++)
		{
			if (curMissions[i].type == _type)
				curMissions[i].SetProgress(curMissions[i].progress + 1);
		}
	}
	
	public virtual void ReportEnemyKilled (EnemyType _type)
	{
		Count(EMissionType.KillEnemy, true);
		chain++;
		
		if (curMissions == null)
			return;
		for (int i = 0; i < curMissions.Count; i++)
		{
			MissionDetail m = curMissions[i];
			if (m.type == EMissionType.KillEnemyType && m.enemyType == _type)
				m.SetProgress(m.progress + 1);
			else if (m.type == EMissionType.KillChain)
				m.SetProgress(Mathf.Max(m.progress, chain));
		}
	}
	
	public virtual void ReportEnemyKilledWithWeapon (EnemyType _type, WeaponType _weapon)
	{
		if (curMissions == null)
			return;
		for (int i = 0; i < curMissions.Count; i++)
		{
			MissionDetail m = curMissions[i];
			if (m.type == EMissionType.KillWithWeapon && m.weaponType == _weapon)
				m.SetProgress(m.progress + 1);
		}
	}
	
	public virtual void ReportFreezeEnemy (EnemyType _type)
	{
		Count(EMissionType.FreezeEnemy, true);
	}
	
	public virtual void ReportEnemyFrozenKilled (EnemyType _type)
	{
		Count(EMissionType.KillFrozenEnemy, true);
	}
	
	// An escape breaks the kills in a row.
	public virtual void ReportEnemyRun ()
	{
		chain = 0;
	}
	
	/// <summary>
	/// Distance, coins and score missions take the run's figures.
	/// </summary>
	public virtual void UpdateScoreMissions ()
	{
		if (curMissions == null)
			return;
		
		ScoreManager sm = ScoreManager.Instance();
		for (int i = 0; i < curMissions.Count; i++)
		{
			MissionDetail m = curMissions[i];
			if (m.type == EMissionType.Distance)
				m.SetProgress((int)sm.GetDistance());
			else if (m.type == EMissionType.Coins)
				m.SetProgress(sm.GetTotalCoins());
			else if (m.type == EMissionType.Score)
				m.SetProgress(sm.GetScore());
		}
	}
	
	/// <summary>
	/// The experience of the missions this run cleared.
	/// </summary>
	public virtual int GetClearExp ()
	{
		int exp = 0;
		if (curMissions != null)
		{
			for (int i = 0; i < curMissions.Count; i++)
			{
				if (curMissions[i].IsClearInLevel())
					exp += curMissions[i].exp;
			}
		}
		return exp;
	}
	
	/// <summary>
	/// Records the missions this run cleared, gives their rewards and counts them.
	/// </summary>
	public virtual void UpdateLevelClear ()
	{
		if (curMissions == null)
			return;
		
		for (int i = 0; i < curMissions.Count; i++)
		{
			if (!curMissions[i].IsClearInLevel())
				continue;
			
			GiveReward(curMissions[i].reward);
			curMissions[i].clear = true;
			PlayerPrefs.SetInt(ClearKey(i), 1);
			curMissionIndex++;
		}
		
		PlayerPrefs.SetInt("MissionIndex", curMissionIndex);
		Database.Instance().Save();
	}
	
	/// <summary>
	/// Cookies are the cat food ITEM_101; a cat or ship item goes into the bag.
	/// </summary>
	public virtual void GiveReward (string _reward)
	{
		if (string.IsNullOrEmpty(_reward))
			return;
		
		Hashtable r = JSONHelper.JsonDecode(_reward) as Hashtable;
		Database data = Database.Instance();
		ItemManager im = ItemManager.Instance();
		
		if (r.ContainsKey("exp"))
			data.AddLevelExp(Convert.ToInt32(r["exp"]));
		if (r.ContainsKey("coins"))
			data.AddCoins(Convert.ToInt32(r["coins"]));
		if (r.ContainsKey("fish"))
			data.AddFish(Convert.ToInt32(r["fish"]));
		if (r.ContainsKey("cookies"))
			im.AddItemToBag(data.GetItemData("ITEM_101").item, Convert.ToInt32(r["cookies"]));
		if (r.ContainsKey("catitem"))
			im.AddItemToBag(data.GetItemData((string)r["catitem"]).item);
		if (r.ContainsKey("shipitem"))
			im.AddItemToBag(data.GetItemData((string)r["shipitem"]).item);
	}
}
