/*
 * Shows the day's missions with their progress, the action points earned from cleared missions,
 * and each reward tier marked when claimed. The claim button appears only while some unclaimed
 * tier's points are reached. Claiming tries every tier through DailyMissionManager.ClaimReward,
 * then redraws this panel and the ready menu's daily mission button.
 */
using UnityEngine;

/// <summary>
/// Lists the missions of the day, the action points and the reward tiers; its button claims
/// every tier the points reach.
/// </summary>
[System.Serializable]
public class DailyMissionPanel : BasePanel
{
	public exSpriteFont textMissions;
	public exSpriteFont textActionPoint;
	public exSpriteFont textRewards;
	public CustomButton claimBtn;
	
	public override void Start ()
	{
		base.Start();
		
		claimBtn.releaseFunc = ClaimRewards;
	}
	
	public override void ShowMenu ()
	{
		base.ShowMenu();
		
		UpdateText();
	}
	
	public virtual void UpdateText ()
	{
		DailyMissionManager dmm = DailyMissionManager.Instance();
		
		string missions = string.Empty;
		for (int i = 0; i < dmm.missionList.Length; i ++)
		{
			DailyMission mission = dmm.missionList[i];
			// The localized description is a format string that takes the goal as {0}.
			missions += string.Format(Language.Get(mission.desc, "DailyMission"), mission.goal);
			// Progress is capped at the goal, so progress 2, goal 3, ap 10 reads " 2/3 +10AP".
			missions += string.Format(" {0}/{1} +{2}AP\n", Mathf.Min(mission.progress, mission.goal), mission.goal, mission.ap);
		}
		textMissions.text = missions;
		
		int ap = dmm.GetActionPoint();
		textActionPoint.text = string.Format("AP: {0}", ap);
		
		bool canClaim = false;
		string rewards = string.Empty;
		for (int i = 0; i < dmm.dailyMissionRewardConfig.configData.Length; i ++)
		{
			RewardConfigData reward = dmm.dailyMissionRewardConfig.configData[i];
			rewards += string.Format("{0}AP: +{1:n0} {2} +{3} {4}", reward.ap, reward.coins, Language.Get("Coins", "Menu"), reward.fish, Language.Get("Fish", "Menu"));
			if (reward.IsClear())
				rewards += " " + Language.Get("Claimed", "Menu");
			else if (ap >= reward.ap)
				canClaim = true;
			rewards += "\n";
		}
		textRewards.text = rewards;
		
		claimBtn.gameObject.SetActive(canClaim);
	}
	
	public virtual void ClaimRewards ()
	{
		DailyMissionManager dmm = DailyMissionManager.Instance();
		
		bool claimed = false;
		for (int i = 0; i < dmm.dailyMissionRewardConfig.configData.Length; i ++)
		{
			// ClaimReward returns false for tiers below the points or already claimed, so only the
			// reachable tiers are given.
			if (dmm.ClaimReward(i))
				claimed = true;
		}
		
		if (claimed)
			am.PlaySound(am.upgradeClip);
		else
			am.PlaySound(am.errorClip);
		
		UpdateText();
		MenuSystem.Instance().readyMenu.UpdateDailyMissionBtn();
	}
}
