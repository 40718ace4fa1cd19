using System;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A stage's mission: reach goal of its type in one run. exp is its experience, reward a JSON
/// object of what else it gives (exp, coins, fish, cookies, catitem, shipitem). progress is the
/// run's; clear is kept from earlier runs.
/// </summary>
[Serializable]
public class MissionDetail
{
	[XmlAttribute] public EMissionType type;
	[XmlAttribute] public EnemyType enemyType;
	[XmlAttribute] public WeaponType weaponType = WeaponType.None;
	[XmlAttribute] public int goal = 1;
	[XmlAttribute] public int exp;
	[XmlAttribute] public string reward = "";
	
	[XmlIgnore] public int progress;
	[XmlIgnore] public bool clear;
	
	public virtual bool IsClear ()
	{
		return clear;
	}
	
	// Cleared by this run and not before.
	public virtual bool IsClearInLevel ()
	{
		return !clear && progress >= goal;
	}
	
	public virtual void SetProgress (int _progress)
	{
		progress = Mathf.Clamp(_progress, 0, goal);
	}
}
