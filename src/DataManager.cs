/*
 * Serializable data holders: mission definitions with a type, enemy and goal, the mission list for
 * each rank, and per-rank mission ids with cleared flags.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MissionData
{
	public string		name;
	public EMissionType	type;
	public EnemyType	enemyType;
	public int			goal;
}

[System.Serializable]
public class RankData
{
	public string		name;
	public MissionDetail[]	missions;
}

[System.Serializable]
public class MissionDataInfo
{
	public int			id;
	public bool			clear;
}

[System.Serializable]
public class RanksInfo
{
	public MissionDataInfo[]	missions;
}
