/*
 * Stage button on the map that fills its labels from the stage's Level data, PlayerPrefs and
 * localized text each time it is enabled, and shows or hides its lock, selection and new markers.
 * A press goes through Select. When the stage is unlocked, Select saves it as current and hides
 * the map panel. When it is locked, Select plays an error sound and punches the requirement label.
 * RequestUnlock builds a purchase request for this stage through ShopIAPItem.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UniParseJSON;

[Serializable]
public class MapButon : MonoBehaviour
{
	public int stageIndex;
	public GameObject lockObj;
	/// <summary>
	/// Filled in Awake from this object so that Start can bind Select to its release callback.
	/// </summary>
	CustomButton btn;
	
	public MapPanel mapPanel;
	public exSpriteFont tRequireLevel;
	public exSpriteFont tName;
	public exSpriteFont tCoins;
	public exSpriteFont tExp;
	
	public GameObject selectObj;
	
	public exSpriteFont tMaxDistance;
	
	public GameObject sNew;

	public CustomButton unlockBtn;
    
	public virtual void Main() {}
	public virtual void Awake() 
	{
		btn = GetComponent<CustomButton>();
	}
	
	public virtual void Start()
	{
		btn.releaseFunc = Select;
	}
	
	/// <summary>
	/// The pay code table is JSON-encoded into one string and sent as productid, along with the
	/// stage index.
	/// </summary>
	public virtual void RequestUnlock()
	{
		ShopIAPItem iap = new ShopIAPItem();
		
		
		var property = new Hash();
		
		property.Add("cm", "CM_PAYCODE");
		property.Add("unicom", "UNICOM_PAYCODE");
		property.Add("telcom", "TELCOM_PAYCODE");
		property.Add("telcomAlter", "TELCOM_ALTER_PAYCODE");
		string productID = UniParseJSON.JSONHelper.JsonEncode(property);


		var data = new Hash();
		
		data.Add("type", "iapunlocklevel");
		data.Add("level", stageIndex);
		data.Add("productname", "解锁");
		data.Add("price", "6");
		data.Add("productid", productID);
		
		iap.SetProduct(data);
		iap.RequestDeal();
	}

	public virtual void OnEnable() 
	{
		Database data = Database.Instance();
		Level level = data.GetStage(stageIndex);
		
		if(IsLevelUnlock())
		{
			lockObj.SetActive(false);
        }

		else
		{
			lockObj.SetActive(true);
			
			string requireLevelText = string.Format("{0}{1}", Language.Get("Level", "Menu"), level.requireLevel);
			
			tRequireLevel.text = string.Format(Language.Get("LockTip", "Tip"), requireLevelText);
		}
		
		// Best distance stored per stage, 0 when unset, clamped to 0..9999999 before display, so
		// 12.5 shows as 12.5km.
		float curMaxDistance = PlayerPrefs.GetFloat("LevelMaxDistance" + stageIndex, 0);
		curMaxDistance = Mathf.Clamp(curMaxDistance, 0, 9999999);
		tMaxDistance.text = string.Format("{0}km", curMaxDistance);
		
		// The bonus is factor minus 1, so a factor of 1.5 shows as 50%.
		float coinsRate = level.coinsFactor - 1;
		float expRate = level.expFactor - 1;
		
		tCoins.text = string.Format(Language.Get("CoinsFactor", "Tip"), coinsRate.ToString("P0"));
		tExp.text = string.Format(Language.Get("ExpFactor", "Tip"), expRate.ToString("P0"));
		
		tName.text = Language.Get(string.Format("Level{0}_Name", stageIndex), "Level");
		
		if(data.GetCurStageIndex() == stageIndex)
			selectObj.SetActive(true);
		
		else
			selectObj.SetActive(false);
		
		// Only a stored value of 1 shows the new marker; 0 or any other value hides it.
		int stageState = PlayerPrefs.GetInt("StageState" + stageIndex , 0);
		
		if(stageState == 1)
			sNew.SetActive(true);
		
		else
			sNew.SetActive(false);
	}
	
	/// <summary>
	/// A stage counts as unlocked if its StageAvailable flag is 1, whatever the player level, or
	/// else if the player level reaches requireLevel; requireLevel 5 at level 5 unlocks. Every call
	/// also hides unlockBtn.
	/// </summary>
	public virtual bool IsLevelUnlock()
	{
		 Database data = Database.Instance();
		 Level level = data.GetStage(stageIndex);

		int isLevelAvailable = PlayerPrefs.GetInt("StageAvailable" + stageIndex , 0);
		int playerLevel = Database.Instance().GetPlayerLevel();
		
		bool isLevelUnlock = false;
		
		if(isLevelAvailable == 1)
		{
			isLevelUnlock = true;
		}
		else if(level.requireLevel <= playerLevel)
		{
			isLevelUnlock = true;
		}
		
		else
		{
			isLevelUnlock = false;
		}
		
		unlockBtn.gameObject.SetActive (false);
		
		return isLevelUnlock;
	}

	public virtual void Select ()
	{
		EnemyManager enemyMgr = EnemyManager.Instance();
		AudioManager am = AudioManager.Instance();
		
		if(IsLevelUnlock())
		{
            Database.Instance().SetCurStage(stageIndex);
			Database.Instance().Save();
			mapPanel.HideMenu();
		}

		else
		{
			am.PlaySound(am.errorClip);
			iTween.PunchScale(tRequireLevel.gameObject, new Vector3(1.1f, 1.1f, 1), 1);
		}
	}
}
