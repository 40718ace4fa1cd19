/*
 * End-of-run result screen. ShowResult computes the run's coins, distance record and experience,
 * writes the experience to the database and saves, then starts CountResult. That coroutine
 * animates the coin total and experience bar over interval seconds and pauses at each level-up
 * while LevelupPanel is open. ShowImmediate then slides the buttons in, may open an ads dialog or
 * a tip, refreshes the upgrade badges and points the back key at SlideToNextMenu. The navigation
 * methods leave for the base through GameManager or MenuSystem's action queue.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ResultMenu : MonoBehaviour {
	
	public exSpriteFont distanceText;
	public exSpriteFont textCoins;
	public exSpriteFont textTotalCoins;

	public GameObject subshipIcon;

	public CustomButton homeBtn;
	public CustomButton restartBtn;

	protected int displayCoins = 0;
	protected int displayTotalCoins = 0;
	protected int displayInitCoins = 0;
	protected int displayDistance = 0;
	
	private int displayExp = 0;
	private int displayTotalExp = 0;
	private int displayInitExp = 0;
	private int displayLevel = 0;
	private int lastLevel = 0;
	public exSpriteFont levelPointText;
	
	protected float explerp = 0;
	/// <summary>
	/// Length in seconds of the count animation; ShowResult sets it before every run of
	/// CountResult.
	/// </summary>
	private float interval = 1;
	/// <summary>
	/// Delay before counting starts, so the uiResult animation can play first.
	/// </summary>
	private float showInterval = 2;

	public exSpriteFont textLevelProgress;
	public GameObject buttons;
	
	protected AudioManager am;
	protected GameManager gm;
	protected ScoreManager sm;
	protected Database data;
	protected WeaponManager wm;

	public MissionPanel missionPanel;
	public MenuButton missionOkBtn;

	public LevelupPanel levelUpPanel;
	
	public exSpriteFont tDistanceReward;
	public exSpriteFont tMissionReward;
	
	/// <summary>
	/// Not read or written anywhere except its reset in ShowResult.
	/// </summary>
	protected float showToggle = 0;

	public exSprite sClear;
	public exSprite expbar;
	public exSpriteFont textLevel;
	public exSpriteFont textExpProgress;
	public int expAdd = 0;
	public ParticleEmitter coinEmitter;
	
	public CustomButton shareBtn;
	public CustomButton catUpgradeBtn;
	public UIButtonNum catUpgradeBtnNum;
	public CustomButton shipUpgradeBtn;
	public UIButtonNum shipUpgradeBtnNum;
	public CustomButton presentBtn;
	public UIButtonNum presentBtnNum;
	
	public ShipUpgradeMenu shipUpgradeMenu;
	public CatUpgradeMenu catUpgradeMenu;
	public PresentMenu presentMenu;

	public GameObject maxDistanceIndicator;
	
	public ScreenShotPanel screenShotPanel;
	public CustomButton screenShotBtn;
	
	public GameObject facebookIcon;
	public GameObject weChatIcon;

	public NewbiePanel newbiePanel;
	public DialogManager dialogMgr;

	public Animator animator;
	public GameObject particle;

	/// <summary>
	/// Fraction of the run's coins added when the current ship carries exactly one gold sub-ship.
	/// </summary>
	private float SUBSHIP_GOLD_BONUS = 0.1f;
	//use this for initialization
	public virtual void Awake(){
		// Singletons are cached here because Start and ShowResult use them, and Unity runs Awake
		// before Start.
		wm = WeaponManager.Instance();
		am = AudioManager.Instance();
		gm = GameManager.Instance();
		data = Database.Instance();
		sm = ScoreManager.Instance();
	}
	
	public virtual void Start() {
		homeBtn.releaseFunc = SlideToNextMenu;
		restartBtn.releaseFunc = gm.SlideToRestart;
		shareBtn.releaseFunc = MenuSystem.Instance().sharePanel.ShowMenu;
		shipUpgradeBtn.releaseFunc = shipUpgradeMenu.ShowMenu;
		catUpgradeBtn.releaseFunc = catUpgradeMenu.ShowMenuWithCatBar;
		presentBtn.releaseFunc = presentMenu.ShowMenu;
	}

	public virtual void UpdateMsg() {
		string title = Language.Get("ShareDistance_title", "Share");
		float distance = sm.GetDistance();
		string description = string.Format(Language.Get("ShareDistance_description", "Share"), distance.ToString("n0"), PlayerPrefs.GetString("app_url"));
		MenuSystem.Instance().sharePanel.SetFriendsMessage(title, description);
		MenuSystem.Instance().sharePanel.SetTimelineMessage(description, title);
	}
	
	public virtual void ShowResult() {
		gameObject.SetActive(true);
		
		subshipIcon.SetActive(false);
		
		animator.Play("uiResult");
		particle.SetActive(true);
		
		screenShotPanel.UpdateScreenShot();
		// The screenshot is captured before the button that shows it is wired up.
		screenShotBtn.releaseFunc = screenShotPanel.ShowMenu;
		
		string appUrl = PlayerPrefs.GetString("app_url", "0");
		if(appUrl=="0")
			shareBtn.gameObject.SetActive(false);
		else
			shareBtn.gameObject.SetActive(true);
		
		facebookIcon.SetActive(false);
		weChatIcon.SetActive(true);
		
		// Includes the gold sub-ship bonus; for example, 2000 coins with one gold sub-ship display
		// as 2200.
		displayCoins = (int)(sm.GetTotalCoins() + GetSubshipBonus());
		// The counting animation starts from the player's stored coins.
		displayInitCoins = data.player.GetCoins();
		displayTotalCoins = displayInitCoins;
		
		// Buttons are parked off-screen here; ShowImmediate tweens them back to local y 0.
		buttons.transform.position = buttons.transform.position.Apply(y: -400);
		homeBtn.gameObject.SetActive(false);
		
		textCoins.text = displayCoins.ToString("n0");
		textTotalCoins.text = displayTotalCoins.ToString("n0"); 
		
		displayDistance = (int)sm.GetDistance();
		distanceText.text = string.Format("{0:n0} km", displayDistance) ;
		
		// The record is kept per stage, and the indicator appears only when this run is strictly
		// farther.
		float maxDistance = PlayerPrefs.GetFloat("LevelMaxDistance" + data.GetCurStageIndex(), 0);
		if(maxDistance<displayDistance) {
			PlayerPrefs.SetFloat("LevelMaxDistance" + data.GetCurStageIndex(), displayDistance);
			maxDistanceIndicator.SetActive(true);
		}
		else {
			maxDistanceIndicator.SetActive(false);
		}
		
		// For example, a distance of 3000 with expFactor 2 gives 3000 exp; the result is clamped
		// to 0..5000 before expAdd is added.
		int expAvg = (int)(sm.GetDistance() * Database.Instance().GetCurStage().expFactor*0.5f);
		expAvg = Mathf.Clamp(expAvg, 0, 5000);
		displayExp = expAvg + expAdd;
		// Read before AddLevelExp below, so the bar animates from the old value even though the
		// stored exp already includes this run's gain.
		displayInitExp = data.player.GetLevelExp();
		displayTotalExp = displayInitExp;
		displayLevel = data.GetPlayerLevel();
		tDistanceReward.text = string.Format("+{0} {1}", expAvg, Language.Get("EXP", "Menu"));
		
		if(displayLevel<data.GetPlayerMaxLevel()) {
			textLevel.text = string.Format("{0}", displayLevel);
			textExpProgress.text = string.Format("{0}/{1}", data.player.GetLevelExp(), data.GetCurLevelExp());
			
			// 145 is the bar's full width, so progress 0.5 scales it to 72.5.
			float progress = data.GetPlayerLevelProgress()*145;
			expbar.scale = expbar.scale.Apply(x: progress);
		}
		else {
			textExpProgress.text = "0/0";
			// The format string has no placeholder, so the level argument is ignored and "MAX" is
			// shown.
			textLevel.text = string.Format("MAX", data.GetPlayerMaxLevel());
			
			expbar.scale = expbar.scale.Apply(x: 145);
		}

		UpdateMsg();
		
		showToggle = 0;
		explerp = 0;
		
		data.AddLevelExp(displayExp);
		
		sm.Save();
		
		// With no exp to show, counting ends almost at once.
		if(displayExp == 0) {
			interval = 0.1f;
		}
		else {
			// Integer division: 3500 coins give 3 seconds, 500 give 0, which the clamp raises to
			// 1, and anything over 5999 is capped at 5.
			interval = displayCoins/1000;
			interval = Mathf.Clamp(interval, 1, 5);
		}
		StartCoroutine(CountResult());
	}

	public virtual void ContinueCounting() {
		UpdateMsg();
	}
	
	public virtual IEnumerator CountResult() {
		// The first frame counted comes after this pause.
		yield return new WaitForSeconds(showInterval);
		while(explerp<interval) {
			explerp += TimerController.deltaTime;
			// The sound plays on every frame of the count.
			am.PlaySound(am.dong);
			coinEmitter.emit = true;
			// Interpolates only the ScoreManager coin total on top of the stored coins, scaled by
			// explerp/interval.
			displayTotalCoins = (int)(displayInitCoins + Mathf.Lerp(0, sm.GetTotalCoins(), explerp/interval));
			textTotalCoins.text = displayTotalCoins.ToString("n0");

			// The sub-ship icon appears only with exactly one gold sub-ship and player level 3 or
			// higher.
			if(data.GetCurShip().GetSubShipNum(SubshipType.Gold)==1 && data.GetPlayerLevel() >= 3) {
				subshipIcon.SetActive(true);
			}
			else {
				subshipIcon.SetActive(false);
			}
			
			if(displayLevel<data.GetPlayerMaxLevel()) {
				displayTotalExp = (int)(displayInitExp + Mathf.Lerp(0, displayExp, explerp/interval));
				textExpProgress.text = string.Format("{0}/{1}", displayTotalExp, data.GetLevelExpByLevel(displayLevel));
				textLevel.text = string.Format("{0}", displayLevel);
				
				float progress = data.GetLevelProgress(displayTotalExp, displayLevel);
				if(progress>=1) {
					// Subtracting the finished level's requirement carries the excess over. For
					// example, with 900 of 1000 exp and 300 gained, the base becomes -100 and the
					// count ends at 200 in the next level.
					displayInitExp -= data.GetLevelExpByLevel(displayLevel);
					displayLevel++;
					
					levelUpPanel.ShowBonus(displayLevel);
					// Counting is held until the level-up panel's object is inactive; its HideMenu
					// calls ContinueCounting on the way out.
					while(levelUpPanel.gameObject.activeInHierarchy) {
						yield return null;
					}
				}

				progress = progress*145;
				expbar.scale = expbar.scale.Apply(x: progress);
			}
			else {
				textExpProgress.text = "0/0";
				textLevel.text = string.Format("MAX", data.GetPlayerMaxLevel());
				
				expbar.scale = expbar.scale.Apply(x: 145);
			}
			textCoins.text = displayCoins.ToString("n0");
			
			yield return new WaitForEndOfFrame();
		}
		
		// Pinned to interval so later code sees the count as finished even if explerp overshot.
		explerp = interval;
		coinEmitter.emit = false;
		ShowImmediate();
	}

	public virtual void ShowImmediate() {
		// Sets explerp for callers that reach this method without finishing CountResult.
		explerp = interval;
		am.PlaySound(am.menuPull);
		coinEmitter.emit = false;
		iTween.MoveTo(buttons, iTween.Hash("y", 0, "islocal", true, "time", 0.5f));
		homeBtn.gameObject.SetActive(true);
		
		// The ads prompt's SHOP button calls ShowShopMenu on the MenuSystem object by name;
		// without the prompt, tips appear half the time once tutorials are finished.
		if(Stats.Analytics.ShowAds(Stats.ECBLocation.Default) && TutorialManager.Instance().FinishAllTutorials()) {
			dialogMgr.character.ShowCharacter();
			dialogMgr.db.ShowDialog();
			StartCoroutine(dialogMgr.db.SetDialog(Language.Get("RemoveAds", "CatTalk"),
				Language.Get("SHOP", "Menu"), MenuSystem.Instance().gameObject, "ShowShopMenu"));
		}
		else if(TutorialManager.Instance().FinishAllTutorials()) {
			if(Random.value<0.5f)
				dialogMgr.RandomResultTip();
		}
		
		UpdateLevelUpTimes();
		
		// Clearing first drops any back handlers stacked during the result screen, so the back key
		// leads only onward.
		InputManager.Instance().ClearBackFunction();
		InputManager.Instance().AddBackFunction(SlideToNextMenu);
	}

	public virtual void UpdateLevelUpTimes() {
		int availShip = Database.Instance().GetCurShip().GetAvailableLevelUpTimes();
		shipUpgradeBtnNum.ShowWithNum(availShip);
		
		int availCat = 0;
		// Sums available upgrades over the team's non-empty weapon slots, indexing
		// WeaponManager.weapons by the WeaponType value.
		for(int i = 0; i<Database.Instance().GetCurTeam().weapons.Length; i++) {
			if(Database.Instance().GetCurTeam().weapons[i] != WeaponType.None)
			availCat += WeaponManager.Instance().weapons[(int)Database.Instance().GetCurTeam().weapons[i]].GetAvailableLevelUpTimes();
		}
		catUpgradeBtnNum.ShowWithNum(availCat);
		
		int presentNum = presentMenu.GetPresentNum();
		presentBtnNum.ShowWithNum(presentNum);
		
		// The present button is shown only when there is at least one present.
		if(presentNum == 0)
			presentBtn.gameObject.SetActive(false);
		else
			presentBtn.gameObject.SetActive(true);
	}
	
	public virtual void SlideToNextMenu() {
		particle.SetActive(false);
		SlideToGotobase();
	}
	
	public virtual void SlideToGotoUpgradeShip() {
		AudioManager am = AudioManager.Instance();
		am.PlaySound(am.depart);
		// SlideTo calls GotoUpgradeShip on this object by name after the slide, so renaming that
		// method breaks the transition.
		CameraFade.Instance().SlideTo(gameObject, "GotoUpgradeShip", 2);
		
		StartCoroutine(dialogMgr.character.HideCharacter());
		StartCoroutine(dialogMgr.db.HideDialog());
	}

	public virtual void SlideToGotoUpgradeCats() {
		StartCoroutine(dialogMgr.character.HideCharacter());
		StartCoroutine(dialogMgr.db.HideDialog());
		
		AudioManager am = AudioManager.Instance();
		am.PlaySound(am.depart);
		// As above, "GotoUpgradeCats" must match the method name below.
		CameraFade.Instance().SlideTo(gameObject, "GotoUpgradeCats", 2);
	}

	public virtual void SlideToGotobase() {
		StartCoroutine(dialogMgr.character.HideCharacter());
		StartCoroutine(dialogMgr.db.HideDialog());
		
		GameManager.Instance().SlideToGotobase();
	}
	
	public virtual void GotoUpgradeCats() {
		MenuSystem menu = MenuSystem.Instance();
		// A fresh queue replaces any pending actions; PerformActions runs GotoBase first and then
		// slides to the cat menu.
		menu.actionList = new System.Collections.Generic.Queue<System.Func<bool>>();
		menu.actionList.Enqueue(gm.GotoBase);
		menu.actionList.Enqueue(() => { menu.readyMenu.SlideToCatMenu(); return true; });
		StartCoroutine(menu.PerformActions());
	}
	
	public virtual void GotoUpgradeShip() {
		MenuSystem menu = MenuSystem.Instance();
		// Only the GotoBase step is queued here, so the player lands at the base without a further
		// slide.
		menu.actionList = new System.Collections.Generic.Queue<System.Func<bool>>();
		menu.actionList.Enqueue(gm.GotoBase);
		StartCoroutine(menu.PerformActions());
	}
	
	public virtual void GotoBase() {
		gm.GotoBase();
	}

	// Update is called once per frame
	public virtual void Update () {}

	public virtual float GetSubshipBonus() {
		// Returns zero unless exactly one gold sub-ship is fitted; otherwise 10% of the run's
		// coins.
		if(data.GetCurShip().GetSubShipNum(SubshipType.Gold)!=1)
			return 0;
		return sm.GetTotalCoins()*SUBSHIP_GOLD_BONUS;
	}
}
