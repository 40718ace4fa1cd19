using System;
using UnityEngine;

/// <summary>
/// Gives the reward of the day once a day. The server's date is the machine's clock here.
/// </summary>
public class DailyRewardManager : MonoBehaviour
{
	static DailyRewardManager instance;
	
	public int rewardCoins = 1000;
	public int rewardFish = 5;
	
	public static DailyRewardManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(DailyRewardManager)) as DailyRewardManager;
		return instance;
	}
	
	/// <summary>
	/// True while the saved date of the last reward is not today's.
	/// </summary>
	public virtual bool LocalCheckDailReward ()
	{
		return PlayerPrefs.GetString("DailyRewardDate", string.Empty) != DateTime.Now.ToString("yyyyMMdd");
	}
	
	public virtual void RequestDateTime ()
	{
		ReceiveDateTime(DateTime.Now);
	}
	
	void ReceiveDateTime (DateTime _now)
	{
		string today = _now.ToString("yyyyMMdd");
		
		// Checked again with the answered date, so one day never gives two rewards.
		if (PlayerPrefs.GetString("DailyRewardDate", string.Empty) == today)
			return;
		
		PlayerPrefs.SetString("DailyRewardDate", today);
		
		Database data = Database.Instance();
		data.AddCoins(rewardCoins);
		data.AddFish(rewardFish);
		
		AudioManager am = AudioManager.Instance();
		am.PlaySound(am.upgradeClip);
		
		string msg = string.Format("+{0:n0} {1}\n+{2} {3}", rewardCoins, Language.Get("Coins", "Menu"), rewardFish, Language.Get("Fish", "Menu"));
		MessageManager.Instance().AddMessage(Language.Get("Daily reward", "Menu"), msg);
	}
}
