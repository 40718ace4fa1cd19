/*
 * Level-up bonus popup opened from ResultMenu's counting coroutine. ShowBonus fills in the level's
 * fish and coin rewards, sets the share text, lists what the new level unlocks and plays the
 * LevelUp animation. Closing the popup through HideMenu calls back into ResultMenu, whose
 * coroutine waits for this panel's object to go inactive before it counts on.
 */
using UnityEngine;

[System.Serializable]
public class LevelupPanel : BasePanel {

	public exSpriteFont textFish;
	public exSpriteFont textCoins;
	public exSpriteFont textLevel;

	public ResultMenu resultMenu;

	public CustomButton shareBtn;

	public exSpriteFont textMsg;

	public GameObject facebookIcon;
	public GameObject weChatIcon;

	public Animator anim;

	// Use this for initialization
	public override void Start () {
		base.Start();
		
		// The share button opens the shared share panel, whose messages ShowBonus fills in each
		// time the popup appears.
		shareBtn.releaseFunc = MenuSystem.Instance().sharePanel.ShowMenu;
	}
	
	public virtual void ShowBonus(int _level){
		gameObject.SetActive(true);
		
		// A missing app_url key reads as the "0" default, which hides the share button because
		// there is no link to send.
		string appUrl = PlayerPrefs.GetString("app_url", "0");
		if(appUrl=="0")
			shareBtn.gameObject.SetActive(false);
		else
			shareBtn.gameObject.SetActive(true);
		
		facebookIcon.SetActive(false);
		weChatIcon.SetActive(true);
		
		textMsg.text = string.Empty;
		
		if (bgFade != null) bgFade.Hide();
		// A fade left from an earlier showing is hidden first; the new one sits 5 units behind the
		// panel on z.
		bgFade = cc.ShowFade(transform.position.z + 5);
		
		am.PlaySound(am.menuPull);
		
		// Registering HideMenu for the back key means backing out also resumes the result count.
		InputManager.Instance().AddBackFunction(HideMenu);
		
		LevelBonus bonus = Database.Instance().GetLevelBonus(_level);
		textLevel.text = string.Format("LV.{0}", _level);
		textFish.text = string.Format("+{0}", bonus.fish);
		textCoins.text = string.Format("+{0:n0}", bonus.coins);
		
		string title = Language.Get("ShareLevelup_title", "Share");
		// The localized template takes the level as {0} and the app link as {1}.
		string description = string.Format(Language.Get("ShareLevelup_description", "Share"), _level, PlayerPrefs.GetString("app_url"));
		MenuSystem.Instance().sharePanel.SetFriendsMessage(title, description);
		MenuSystem.Instance().sharePanel.SetTimelineMessage(description, title);
		
		CheckUnlock(_level);
		
		// With the share button visible, the back button moves to x 213 to sit beside it;
		// otherwise it is centered at x 0.
		if(shareBtn.gameObject.activeInHierarchy) {
			backBtn.transform.localPosition = backBtn.transform.localPosition.Apply(x: 213);
		}
		else {
			backBtn.transform.localPosition = backBtn.transform.localPosition.Apply(x: 0);
		}
		
		anim.Play("LevelUp", 0, 0.0f);
	}
	
	public override void HideMenu() {
		// ContinueCounting resets the share panel to the distance message, replacing the level-up
		// text set in ShowBonus.
		resultMenu.ContinueCounting();
		
		base.HideMenu();
	}
	
	/// <summary>
	/// Adds one localized line for each ship whose requireLevel equals _level and flags that ship
	/// newGet. Also writes StageState plus the stage index as 1 for matching stages, and adds a
	/// sub-ship line at level 3. For example, level 3 with one such ship gives two lines; with no
	/// match, textMsg stays empty.
	/// </summary>
	public virtual void CheckUnlock(int _level) {
		string unlockMsg = string.Empty;
		Database data = Database.Instance();
		EnemyManager em = EnemyManager.Instance();
		
		for(int i = 0; i < data.ships.Length; i++) {
			if(data.ships[i].requireLevel == _level) {
				unlockMsg += string.Format(Language.Get("unlock_ship", "Menu")+"\n", Language.Get(data.ships[i].name, "Ships"));
				data.ships[i].newGet = true;
			}
		}
		
		for(int i = 0; i < em.levels.Length; i++) {
			if(em.levels[i].requireLevel == _level) {
				PlayerPrefs.SetInt("StageState" + i, 1);
			}
		}
		
		if(_level == 3) {
			unlockMsg += Language.Get("unlock_subship", "Menu")+"\n";
		}
		textMsg.text = unlockMsg;
	}
}
