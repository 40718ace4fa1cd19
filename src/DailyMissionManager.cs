using System;
using UnityEngine;

/// <summary>
/// The missions of the day (Resources/DailyMission.xml). Cleared missions give action points and
/// the points open reward tiers. Progress is kept in PlayerPrefs and starts over each day.
/// </summary>
public class DailyMissionManager : MonoBehaviour
{
	static DailyMissionManager instance;
	
	[HideInInspector]
	public DailyMission[] missionList;
	[HideInInspector]
	public DailyMissionRewardConfig dailyMissionRewardConfig;
	
	string date;
	
	public static DailyMissionManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(DailyMissionManager)) as DailyMissionManager;
		return instance;
	}
	
	public virtual void Awake ()
	{
		dailyMissionRewardConfig = XmlSaver.Load<DailyMissionRewardConfig>("DailyMission");
		missionList = dailyMissionRewardConfig.missions;
		CheckDate();
	}
	
	/// <summary>
	/// On a new day the saved progress and claimed rewards are cleared.
	/// </summary>
	void CheckDate ()
	{
		string today = DateTime.Now.ToString("yyyyMMdd");
		if (date == today)
			return;
		
		date = today;
		
		if (PlayerPrefs.GetString("DailyMissionDate", string.Empty) != today)
		{
			PlayerPrefs.SetString("DailyMissionDate", today);
			for (int i = 0; i < missionList.Length; i ++)
				PlayerPrefs.SetInt("DailyMission" + i, 0);
			for (int i = 0; i < dailyMissionRewardConfig.configData.Length; i ++)
				PlayerPrefs.SetInt("DailyMissionReward" + i, 0);
			PlayerPrefs.Save();
		}
		
		for (int i = 0; i < missionList.Length; i ++)
			missionList[i].progress = PlayerPrefs.GetInt("DailyMission" + i, 0);
		for (int i = 0; i < dailyMissionRewardConfig.configData.Length; i ++)
			dailyMissionRewardConfig.configData[i].got = PlayerPrefs.GetInt("DailyMissionReward" + i, 0) == 1;
	}
	
	public virtual int GetActionPoint ()
	{
		CheckDate();
		
		int ap = 0;
		for (int i = 0; i < missionList.Length; i ++)
		{
			if (missionList[i].IsClear())
				ap += missionList[i].ap;
		}
		return ap;
	}
	
	/// <summary>
	/// Counts one more of _type for every mission of that type not yet cleared.
	/// </summary>
	public virtual void Report (string _type)
	{
		CheckDate();
		
		for (int i = 0; i < missionList.Length; i ++)
		{
			if (missionList[i].type == _type && !missionList[i].IsClear())
			{
				missionList[i].progress ++;
				PlayerPrefs.SetInt("DailyMission" + i, missionList[i].progress);
			}
		}
		PlayerPrefs.Save();
	}
	
	// A cat slot result was shown.
	public virtual void DailyMissionCheck_GetCat ()
	{
		Report("GetCat");
	}
	
	/// <summary>
	/// Gives reward tier _index when the action points reach it and it was not given today.
	/// </summary>
	public virtual bool ClaimReward (int _index)
	{
		RewardConfigData reward = dailyMissionRewardConfig.configData[_index];
		
		if (GetActionPoint() < reward.ap || reward.IsClear())
			return false;
		
		reward.got = true;
		PlayerPrefs.SetInt("DailyMissionReward" + _index, 1);
		
		Database data = Database.Instance();
		data.AddCoins(reward.coins);
		data.AddFish(reward.fish);
		return true;
	}
}
