using System;
using UnityEngine;

/// <summary>
/// What the game's server answers: the share url, the daily level's plays a day and its reward.
/// No server can be reached here, so the answer is read from Resources/ServerConfig.xml.
/// </summary>
[Serializable]
public class ServerConfig
{
	public string	appUrl;
	public int		dailyLevelTimes;
	public string	dailyRewardItem;
}

public class ConfigHelper : MonoBehaviour
{
	static ConfigHelper instance;
	
	[HideInInspector]
	public ServerConfig config;
	
	public static ConfigHelper Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(ConfigHelper)) as ConfigHelper;
		return instance;
	}
	
	public virtual void Awake ()
	{
		LoadConfig();
	}
	
	void LoadConfig ()
	{
		config = XmlSaver.Load<ServerConfig>("ServerConfig");
		
		// The share buttons show only once the server has given the app url.
		PlayerPrefs.SetString("app_url", config.appUrl);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Fetches the config again, then saves the player's progress.
	/// </summary>
	public virtual void SynServer ()
	{
		LoadConfig();
		Database.Instance().Save();
		MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"), Language.Get("Synchronized.", "Menu"));
	}
	
	/// <summary>
	/// Asks for today's daily level and opens its panel with the answer.
	/// </summary>
	public virtual void CallRequestDialyLevel ()
	{
		MenuSystem.Instance().levelPanel.ShowMenu();
	}
}
