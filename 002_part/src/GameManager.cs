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
	// Cat prefabs by (int)WeaponType; plain ones are built when the scene gives none.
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
		BuildCatPrefabs();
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
	
	#region Prefabs
	/// <summary>
	/// An inactive holder for prefabs: a prefab under it is selfActive, so its copies come out
	/// active, as a prefab's do.
	/// </summary>
	public static Transform NewHolder (string _name, Transform _parent)
	{
		GameObject holder = new GameObject(_name);
		holder.SetActive(false);
		holder.transform.parent = _parent;
		return holder.transform;
	}
	
	public static GameObject NewObject (string _name, Transform _parent, params Type[] _components)
	{
		GameObject go = new GameObject(_name);
		go.transform.parent = _parent;
		go.transform.localPosition = Vector3.zero;
		for (int i = 0; i < _components.Length; i++)
			go.AddComponent(_components[i]);
		return go;
	}
	
	// A passing effect that goes after _life seconds.
	public static GameObject NewEffect (string _name, Transform _parent, float _life)
	{
		GameObject go = NewObject(_name, _parent, typeof(Entity));
		(go.GetComponent(typeof(Entity)) as Entity).SetAutoDestroy(true, _life);
		return go;
	}
	
	public static GameObject NewBlast (string _name, Transform _parent, WeaponFlag _flag, float _radius)
	{
		GameObject go = NewObject(_name, _parent, typeof(SphereCollider), typeof(ParticleEmitter), typeof(DamageExplosion));
		(go.GetComponent(typeof(SphereCollider)) as SphereCollider).radius = _radius;
		DamageExplosion blast = go.GetComponent(typeof(DamageExplosion)) as DamageExplosion;
		blast.boom = go.GetComponent(typeof(ParticleEmitter)) as ParticleEmitter;
		blast.flag = _flag;
		blast.toDestroy = true;
		return go;
	}
	
	/// <summary>
	/// Where the scene gives none: the rich cat with its guard and coins, the beam cats with their
	/// beams, the dragon ball cat with its ball, the frozen gun's freezing hit, the barrage
	/// launcher's blasts, and a plain hit for the others.
	/// </summary>
	void BuildCatPrefabs ()
	{
		Array weapons = Enum.GetValues(typeof(WeaponType));
		if (catPrefabs == null || catPrefabs.Length < weapons.Length - 1)
			catPrefabs = new GameObject[weapons.Length - 1];
		
		Transform holder = NewHolder("prefabs", transform);
		GameObject boom = NewEffect("Boom", holder, 0.5f);
		
		foreach (WeaponType weapon in weapons)
		{
			if (weapon == WeaponType.None || catPrefabs[(int)weapon] != null)
				continue;
			
			GameObject go;
			if (weapon == WeaponType.RichCat)
			{
				go = NewObject(weapon.ToString(), holder, typeof(RichCatController));
				RichCatController rich = go.GetComponent(typeof(RichCatController)) as RichCatController;
				rich.guard = NewObject("guard", go.transform, typeof(Animator), typeof(RichCatGuardAnimation)).GetComponent(typeof(RichCatGuardAnimation)) as RichCatGuardAnimation;
				rich.guard.cat = rich;
				rich.coinPrefab = NewObject("Coin", holder, typeof(SphereCollider), typeof(Entity), typeof(CoinsBullet));
				(rich.coinPrefab.GetComponent(typeof(SphereCollider)) as SphereCollider).radius = 20;
			}
			else if (weapon == WeaponType.BeamGun || weapon == WeaponType.LaserGun)
			{
				go = NewObject(weapon.ToString(), holder, typeof(BeamWeaponController));
				BeamWeaponController bwc = go.GetComponent(typeof(BeamWeaponController)) as BeamWeaponController;
				BeamWeapon bw = NewObject("beamWeapon", go.transform, typeof(BeamWeapon)).GetComponent(typeof(BeamWeapon)) as BeamWeapon;
				bw.beamHalo = NewObject("halo", bw.transform, typeof(exSpriteAnimation)).GetComponent(typeof(exSpriteAnimation)) as exSpriteAnimation;
				bw.beamAnimation = NewObject("shot", bw.transform, typeof(exSpriteAnimation)).GetComponent(typeof(exSpriteAnimation)) as exSpriteAnimation;
				bw.beam = NewObject("beam", bw.transform, typeof(BoxCollider), typeof(Beam)).GetComponent(typeof(Beam)) as Beam;
				BoxCollider col = bw.beam.GetComponent(typeof(BoxCollider)) as BoxCollider;
				col.size = new Vector3(1000, 30, 10);
				col.center = new Vector3(500, 0, 0);
				bw.beam.gameObject.SetActive(false);
				bwc.beamWeapons = new BeamWeapon[] { bw };
				bwc.receiver = NewObject("receiver", go.transform, typeof(BeamAnimationReceiver)).GetComponent(typeof(BeamAnimationReceiver)) as BeamAnimationReceiver;
				bwc.receiver.bwc = bwc;
			}
			else
			{
				go = NewObject(weapon.ToString(), holder, typeof(CatController));
				CatController cat = go.GetComponent(typeof(CatController)) as CatController;
				if (weapon == WeaponType.FrozenGun)
					cat.hurtType = HurtType.Freeze;
				else if (weapon == WeaponType.BarrageLauncher)
				{
					cat.blastPrefab = NewObject("Barrage", holder, typeof(ExplosionGenerator));
					ExplosionGenerator gen = cat.blastPrefab.GetComponent(typeof(ExplosionGenerator)) as ExplosionGenerator;
					gen.boom = NewBlast("Blast", holder, WeaponFlag.Player, 60);
					gen.count = 3;
					gen.interval = 0.15f;
					gen.radius = 80;
				}
				else if (weapon == WeaponType.Dragonball)
				{
					cat.shellPrefab = NewObject("Ball", holder, typeof(SphereCollider), typeof(Entity), typeof(ParticleEmitter), typeof(DragonBall));
					(cat.shellPrefab.GetComponent(typeof(SphereCollider)) as SphereCollider).radius = 25;
					DragonBall ball = cat.shellPrefab.GetComponent(typeof(DragonBall)) as DragonBall;
					ball.ent = cat.shellPrefab.GetComponent(typeof(Entity)) as Entity;
					ball.trail = cat.shellPrefab.GetComponent(typeof(ParticleEmitter)) as ParticleEmitter;
					ball.head = NewObject("head", cat.shellPrefab.transform);
					ball.boom = boom;
					ball.speed = 900;
					ball.lifeTime = 1.5f;
				}
			}
			
			CatController controller = go.GetComponent(typeof(CatController)) as CatController;
			controller.weaponType = weapon;
			controller.text = NewObject("text", go.transform, typeof(exSpriteFont)).GetComponent(typeof(exSpriteFont)) as exSpriteFont;
			controller.text.gameObject.SetActive(false);
			catPrefabs[(int)weapon] = go;
		}
	}
	#endregion
}
