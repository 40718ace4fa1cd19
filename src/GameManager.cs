using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a stage: sets up the ship from its config and the team's cats from theirs, plays the
/// stage's music and enemies, pauses and resumes, ends the run when the ship is destroyed and
/// shows its result, then goes back to the hub or plays again.
/// </summary>
public class GameManager : MonoBehaviour
{
	static GameManager instance;
	
	public AudioSource bgm;
	public AudioClip gameBGM;
	public AudioClip bossBGM;
	
	public PlayerController player;
	public PauseMenu pauseMenu;
	public DailyLevelResultMenu dailyResultMenu;
	public CustomButton pauseBtn;
	public CustomButton skillBtn;
	// Cat prefabs by (int)WeaponType.
	public GameObject[] catPrefabs;
	// Seconds from the ship's end to the result.
	public float resultDelay = 1.5f;
	
	[HideInInspector] public bool playing;
	
	int curShipID = -1;
	int shipLevel;
	Dictionary<WeaponType, int> catLevels = new Dictionary<WeaponType, int>();
	CatTeam team;
	
	public static GameManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(GameManager)) as GameManager;
		return instance;
	}
	
	public virtual void Awake ()
	{
		// The ship waits, put away, for a run.
		player.gameObject.SetActive(false);
	}
	
	public virtual void Start ()
	{
		pauseBtn.releaseFunc = GamePause;
		skillBtn.releaseFunc = OpenSkill;
	}
	
	/// <summary>
	/// { ship id: level }, from the stage or the player's ship.
	/// </summary>
	public virtual void SetupShipConfig (Hashtable _config)
	{
		foreach (DictionaryEntry pair in _config)
		{
			curShipID = int.Parse(pair.Key.ToString());
			shipLevel = Convert.ToInt32(pair.Value);
		}
	}
	
	public virtual int GetCurShipID ()
	{
		return curShipID >= 0 ? curShipID : Database.Instance().player.curShip;
	}
	
	/// <summary>
	/// { cat (WeaponType name): level }, from the stage or the player's team.
	/// </summary>
	public virtual void SetupCatConfig (Hashtable _config)
	{
		catLevels.Clear();
		foreach (DictionaryEntry pair in _config)
			catLevels[(WeaponType)Enum.Parse(typeof(WeaponType), pair.Key.ToString())] = Convert.ToInt32(pair.Value);
	}
	
	public virtual void SetupTeam (CatTeam _team)
	{
		team = _team;
	}
	
	public virtual void SlideToPlay ()
	{
		AudioManager am = AudioManager.Instance();
		am.PlaySound(am.depart);
		CameraFade.Instance().SlideTo(gameObject, "GameStart", 2);
	}
	
	/// <summary>
	/// The hub makes way for the stage; without a config (the base screen's departure) the player's
	/// ship and team play at their levels.
	/// </summary>
	public virtual void GameStart ()
	{
		MenuSystem ms = MenuSystem.Instance();
		Database data = Database.Instance();
		AudioManager am = AudioManager.Instance();
		
		if (ms.curMenu != null)
			ms.curMenu.HideMenu();
		ms.readyMenu.readyPanel.HideImmediately();
		HideScreens();
		ms.inGameUI.gameObject.SetActive(true);
		ms.inGameUI.OnGameStart();
		Time.timeScale = 1;
		
		ScoreManager.Instance().ResetScore();
		ChestManager.Instance().Clear();
		MissionManager.Instance().LoadMission(EnemyManager.Instance().GetCurLevel());
		
		if (data.GetShipByID(curShipID) == null)
		{
			curShipID = data.player.curShip;
			shipLevel = data.GetCurShip().GetLevel();
		}
		if (team == null)
			team = data.GetCurTeam();
		
		player.StartRun(shipLevel);
		EquipSlot[] slots = player.SetupSlots(team.weapons.Length);
		for (int i = 0; i < team.weapons.Length; i++)
		{
			WeaponType weapon = team.weapons[i];
			if (weapon == WeaponType.None)
				continue;
			
			int level;
			if (!catLevels.TryGetValue(weapon, out level))
				level = WeaponManager.Instance().weapons[(int)weapon].GetLevel();
			slots[i].SetCat(catPrefabs[(int)weapon], level);
		}
		InputManager.Instance().equipSlots = slots;
		
		InputManager.Instance().ClearBackFunction();
		InputManager.Instance().AddBackFunction(GamePause);
		
		EnemyManager.Instance().StartLevel();
		if (am.bgm != null)
			am.bgm.Stop();
		bgm.clip = gameBGM;
		bgm.Play();
		playing = true;
	}
	
	public virtual void OpenSkill ()
	{
		if (playing && player.alive && player.skill != null)
			player.skill.openFunc();
	}
	
	public virtual void GamePause ()
	{
		if (!playing || !player.alive || Time.timeScale == 0)
			return;
		
		Time.timeScale = 0;
		pauseMenu.ShowMenu();
		InputManager.Instance().AddBackFunction(GameResume);
	}
	
	// Play goes on after the count down.
	public virtual void GameResume ()
	{
		pauseMenu.HideMenu();
		InputManager.Instance().RemoveBackFunction(GameResume);
		player.ResumeCountDown();
	}
	
	/// <summary>
	/// The ship is destroyed: no more enemies come, and the result follows.
	/// </summary>
	public virtual void GameOver ()
	{
		playing = false;
		EnemyManager.Instance().StopLevel();
		InputManager.Instance().ClearBackFunction();
		MenuSystem.Instance().inGameUI.OnGameOver();
		StartCoroutine(ShowResult());
	}
	
	/// <summary>
	/// The missions take the run's figures; the daily level counts them on its own screen, a stage
	/// records them and adds their exp to the result.
	/// </summary>
	public virtual IEnumerator ShowResult ()
	{
		yield return new WaitForSeconds(resultDelay);
		
		MenuSystem ms = MenuSystem.Instance();
		MissionManager mm = MissionManager.Instance();
		mm.UpdateScoreMissions();
		
		EnemyManager.Instance().Clear();
		player.Leave();
		ms.inGameUI.gameObject.SetActive(false);
		bgm.Stop();
		
		if (EnemyManager.Instance().GetCurLevel().mode == GameMode.DailyLevel)
			StartCoroutine(dailyResultMenu.ShowResult());
		else
		{
			ms.resultMenu.expAdd = mm.GetClearExp();
			mm.UpdateLevelClear();
			ms.resultMenu.ShowResult();
		}
	}
	
	/// <summary>
	/// Ends what is left of the run at once.
	/// </summary>
	void Leave ()
	{
		playing = false;
		Time.timeScale = 1;
		StopAllCoroutines();
		EnemyManager.Instance().Clear();
		player.Leave();
		pauseMenu.HideMenu();
		MenuSystem.Instance().countDownMenu.HideMenu();
		InputManager.Instance().ClearBackFunction();
	}
	
	void HideScreens ()
	{
		MenuSystem ms = MenuSystem.Instance();
		pauseMenu.HideMenu();
		ms.countDownMenu.HideMenu();
		ms.resultMenu.gameObject.SetActive(false);
		dailyResultMenu.gameObject.SetActive(false);
		ms.inGameUI.gameObject.SetActive(false);
	}
	
	public virtual void SlideToGotobase ()
	{
		Leave();
		AudioManager am = AudioManager.Instance();
		am.PlaySound(am.depart);
		CameraFade.Instance().SlideTo(gameObject, "GotoBase", 2);
	}
	
	/// <summary>
	/// Back in the hub; true when done (MenuSystem.PerformActions goes on to the next action).
	/// </summary>
	public virtual bool GotoBase ()
	{
		Leave();
		HideScreens();
		bgm.Stop();
		AudioManager am = AudioManager.Instance();
		if (am.bgm != null)
			am.bgm.Play();
		
		ReadyMenu readyMenu = MenuSystem.Instance().readyMenu;
		Transform cam = Camera.main.transform;
		if (readyMenu.cameraTarget != null)
			cam.position = new Vector3(readyMenu.cameraTarget.position.x, readyMenu.cameraTarget.position.y, cam.position.z);
		readyMenu.ShowMenu();
		readyMenu.ShowNav();
		return true;
	}
	
	public virtual void SlideToRestart ()
	{
		Leave();
		AudioManager am = AudioManager.Instance();
		am.PlaySound(am.depart);
		CameraFade.Instance().SlideTo(gameObject, "Restart", 2);
	}
	
	public virtual void Restart ()
	{
		Leave();
		GameStart();
	}
}
