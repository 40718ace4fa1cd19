using System;
using System.Xml.Serialization;

/// <summary>
/// A stage (data file Resources/Levels): its bonuses, the items it needs aboard (bought before
/// departure when none is in the bag), the waves of enemies met along the way, its missions, and
/// the ship and cats it may impose as JSON objects ("" = the player's own).
/// </summary>
[Serializable]
public class Level
{
	public string name;
	public int requireLevel;
	public float coinsFactor = 1;
	public float expFactor = 1;
	public GameMode mode;
	public string[] items = new string[0];
	public EnemyWave[] enemies = new EnemyWave[0];
	public MissionDetail[] missions = new MissionDetail[0];
	public string shipInfo = "";
	public string catInfo = "";
	
	public virtual string GetShipInfo ()
	{
		return shipInfo == null ? string.Empty : shipInfo.Trim();
	}
	
	public virtual string GetCatInfo ()
	{
		return catInfo == null ? string.Empty : catInfo.Trim();
	}
}

/// <summary>
/// count enemies of type, met when the run reaches distance (km); a boss is announced and holds
/// the ship until it is killed.
/// </summary>
[Serializable]
public class EnemyWave
{
	[XmlAttribute] public float distance;
	[XmlAttribute] public EnemyType type;
	[XmlAttribute] public int count = 1;
	[XmlAttribute] public float hp = 100;
	[XmlAttribute] public float speed = 100;
	[XmlAttribute] public int score = 10;
	[XmlAttribute] public int coins = 5;
	[XmlAttribute] public bool boss;
}
