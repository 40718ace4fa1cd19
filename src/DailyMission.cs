using System;
using System.Xml.Serialization;

/// <summary>
/// One mission of the day: reach goal counts of type to earn ap action points.
/// </summary>
[Serializable]
public class DailyMission
{
	public string	type;
	public string	desc;
	public int		goal;
	public int		ap;
	
	[XmlIgnore]
	public int		progress;
	
	public bool IsClear ()
	{
		return progress >= goal;
	}
}

/// <summary>
/// One reward tier: given once a day when the action points reach ap.
/// </summary>
[Serializable]
public class RewardConfigData
{
	public int		ap;
	public int		coins;
	public int		fish;
	
	[XmlIgnore]
	public bool		got;
	
	public bool IsClear ()
	{
		return got;
	}
}

[Serializable]
public class DailyMissionRewardConfig
{
	public DailyMission[]		missions;
	public RewardConfigData[]	configData;
}
