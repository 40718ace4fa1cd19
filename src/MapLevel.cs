/*
 * Map marker that grays its sprite and shows a lock while the player level is below the stage's
 * requireLevel, refreshing on each enable.
 */
using System;
using UnityEngine;

[Serializable]
public class MapLevel : MonoBehaviour
{
	public int stageIndex;
	public GameObject lockObj;
	
	public Level levelInfo;
	MissionManager mm;
	
	public exSprite graphics;
	public exSpriteFont tLevel;
	public exSpriteFont tCoinsFactor;
	
	public virtual void Main() {}
	
	public virtual void Awake ()
	{
		mm = MissionManager.Instance();
	}
	
	public virtual void OnEnable()
	{
		if(IsLevelUnlock())
		{
			graphics.color = Color.white;
			lockObj.SetActive(false);
		}
		
		else
		{
			graphics.color = Color.gray;
			lockObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Also loads levelInfo and writes the requirement and coin factor labels, so coinsFactor 1.5
	/// shows as x1.5; OnEnable relies on this to refresh the text.
	/// </summary>
	public virtual bool IsLevelUnlock()
	{
		Database data = Database.Instance();
		levelInfo = data.GetStage(stageIndex);
		string requireLevel = string.Format("LV.{0}", levelInfo.requireLevel);
		
		tLevel.text = string.Format(Language.Get("LockTip", "Tip"), requireLevel);
		tCoinsFactor.text = string.Format("x{0}", levelInfo.coinsFactor);
		
		int playerLevel = Database.Instance().GetPlayerLevel();
		bool isLevelUnlock;
		
		if(levelInfo.requireLevel <= playerLevel)
			isLevelUnlock = true;
		
		else
			isLevelUnlock = false;
		
		return isLevelUnlock;
	}
	
	public virtual int GetStageIndex ()
	{
		return stageIndex;
	}
}
