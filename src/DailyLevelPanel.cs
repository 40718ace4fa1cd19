using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily level: a stage of GameMode.DailyLevel picked by the date, played a few times a day
/// (ConfigHelper's config), with a reward item that its result screen sells through the store.
/// </summary>
[Serializable]
public class DailyLevelPanel : BasePanel
{
	public exSpriteFont textName;
	public exSpriteFont textRemains;
	public exSpriteFont textReward;
	public CustomButton playBtn;
	
	[HideInInspector]
	public Level curLevel;
	
	public override void Start ()
	{
		base.Start();
		
		playBtn.releaseFunc = Play;
	}
	
	public override void ShowMenu ()
	{
		base.ShowMenu();
		
		UpdateLevel();
		UpdateInfo();
	}
	
	/// <summary>
	/// Picks today's level among the daily levels, the same one all day.
	/// </summary>
	public virtual void UpdateLevel ()
	{
		Level[] levels = EnemyManager.Instance().levels;
		List<Level> dailyLevels = new List<Level>();
		
		for (int i = 0; i < levels.Length; i ++)
		{
			if (levels[i].mode.Equals(GameMode.DailyLevel))
				dailyLevels.Add(levels[i]);
		}
		
		curLevel = null;
		if (dailyLevels.Count > 0)
			curLevel = dailyLevels[DateTime.Now.DayOfYear % dailyLevels.Count];
	}
	
	public virtual void UpdateInfo ()
	{
		if (curLevel != null)
			textName.text = Language.Get(curLevel.name, "Level");
		textRemains.text = GetRemainsText();
		
		ServerConfig config = ConfigHelper.Instance().config;
		Item item = Database.Instance().GetItemData(config.dailyRewardItem).item;
		textReward.text = item.name;
	}
	
	// Plays of today, kept with the date they count for.
	int GetPlayedTimes ()
	{
		if (PlayerPrefs.GetString("DailyLevelDate", string.Empty) != DateTime.Now.ToString("yyyyMMdd"))
			return 0;
		return PlayerPrefs.GetInt("DailyLevelPlayed", 0);
	}
	
	public virtual int GetRemains ()
	{
		return Mathf.Max(0, ConfigHelper.Instance().config.dailyLevelTimes - GetPlayedTimes());
	}
	
	public virtual string GetRemainsText ()
	{
		return string.Format("{0}: {1}", Language.Get("Remains", "Menu"), GetRemains());
	}
	
	public virtual GameObject GetRewardPreview ()
	{
		return textReward.gameObject;
	}
	
	public virtual void Play ()
	{
		if (curLevel == null || GetRemains() == 0)
		{
			am.PlaySound(am.errorClip);
			MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"), GetRemainsText());
			return;
		}
		
		PlayerPrefs.SetInt("DailyLevelPlayed", GetPlayedTimes() + 1);
		PlayerPrefs.SetString("DailyLevelDate", DateTime.Now.ToString("yyyyMMdd"));
		PlayerPrefs.Save();
		DailyMissionManager.Instance().Report("PlayDailyLevel");
		
		// The daily level is played with the player's own ship and team.
		Database data = Database.Instance();
		WeaponManager weaponManager = WeaponManager.Instance();
		
		Hashtable shipHash = new Hashtable();
		shipHash.Add(data.player.curShip.ToString(), data.GetCurShip().GetLevel());
		
		CatTeam team = data.GetCurTeam();
		Hashtable catHash = new Hashtable();
		for (int i = 0; i < team.weapons.Length; i ++)
		{
			if (team.weapons[i] != WeaponType.None)
				catHash.Add(team.weapons[i].ToString(), weaponManager.weapons[(int)team.weapons[i]].GetLevel());
		}
		
		HideMenu();
		EnemyManager.Instance().SetupCurLevel(curLevel);
		MissionManager.Instance().LoadMission(curLevel);
		GameManager.Instance().SetupShipConfig(shipHash);
		GameManager.Instance().SetupCatConfig(catHash);
		GameManager.Instance().SetupTeam(team);
		GameManager.Instance().SlideToPlay();
	}
	
	/// <summary>
	/// Buys today's reward item from the store.
	/// </summary>
	public virtual void PurchaseReward ()
	{
		Hashtable product = new Hashtable();
		product.Add("type", "dailyreward");
		product.Add("productname", "DailyReward");
		product.Add("productid", "daily_reward");
		product.Add("item", ConfigHelper.Instance().config.dailyRewardItem);
		
		ShopIAPItem iap = new ShopIAPItem();
		iap.SetProduct(product);
		iap.RequestDeal();
	}
}
