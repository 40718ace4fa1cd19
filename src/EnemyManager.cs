using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stages and the enemies of the one being played: spawns each wave of the stage as the run
/// reaches its distance (ordinary enemies fly in on StraightPath; the waves come round again,
/// harder, after the last), announces a boss and holds the ship when the boss reaches it, lets
/// balloons fly by, and keeps the living enemies.
/// </summary>
public class EnemyManager : MonoBehaviour
{
	static EnemyManager instance;
	
	public Level[] levels;
	public exSprite[] levelPreview;
	// Prefabs by (int)EnemyType.
	public GameObject[] enemyPrefabs;
	// The balloon and the enemy's blast at the ship.
	[HideInInspector] public GameObject balloonPrefab;
	[HideInInspector] public GameObject blastPrefab;
	public EnemyWarning enemyWarning;
	
	// Enemies farther ahead of the ship than startDist can't be hurt yet.
	public float startDist = 800;
	public float spawnDist = 1400;
	public float spawnHeight = 250;
	public float screenHalfWidth = 480;
	public float bossStopDist = 700;
	public float bossAttackInterval = 4;
	public int bossAttackDamage = 15;
	// km between one round of the waves and the next, and how much harder each round is.
	public float roundGap = 20;
	public float roundHP = 0.5f;
	public float balloonInterval = 15;
	
	[HideInInspector] public Transform mouthTarget;
	[HideInInspector] public List<Enemy> enemies = new List<Enemy>();
	
	Level curLevel;
	bool spawning;
	int nextWave;
	int round;
	float roundStart;
	float nextBalloon;
	Enemy boss;
	int bossDamage;
	float bossToggle;
	
	public static EnemyManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(EnemyManager)) as EnemyManager;
		return instance;
	}
	
	public virtual void Start ()
	{
		enemyWarning.gameObject.SetActive(false);
	}
	
	public virtual Level GetCurLevel ()
	{
		if (curLevel == null)
			curLevel = levels[Database.Instance().GetCurStageIndex()];
		return curLevel;
	}
	
	public virtual void SetupCurLevel (Level _level)
	{
		curLevel = _level;
	}
	
	public virtual void StartLevel ()
	{
		Clear();
		spawning = true;
		nextWave = 0;
		round = 0;
		roundStart = 0;
		nextBalloon = balloonInterval;
	}
	
	public virtual void StopLevel ()
	{
		spawning = false;
	}
	
	public virtual void Clear ()
	{
		spawning = false;
		for (int i = 0; i < enemies.Count; i++)
		{
			if (enemies[i] != null)
				Destroy(enemies[i].gameObject);
		}
		enemies.Clear();
		boss = null;
		enemyWarning.gameObject.SetActive(false);
	}
	
	public virtual void Update ()
	{
		if (!spawning)
			return;
		
		Level level = GetCurLevel();
		float distance = ScoreManager.Instance().GetDistance();
		
		while (level.enemies.Length > 0 && distance >= roundStart + level.enemies[nextWave].distance)
		{
			Spawn(level.enemies[nextWave]);
			nextWave++;
			if (nextWave >= level.enemies.Length)
			{
				roundStart += level.enemies[level.enemies.Length - 1].distance + roundGap;
				nextWave = 0;
				round++;
			}
		}
		
		if (distance >= nextBalloon)
		{
			nextBalloon += balloonInterval;
			Instantiate(balloonPrefab, new Vector3(Camera.main.transform.position.x + Random.Range(-200, 300), 300, 0), Quaternion.identity);
		}
		
		UpdateBoss();
	}
	
	/// <summary>
	/// The boss stops when it reaches the ship, which stops too and is blasted now and then until
	/// the boss is killed (Enemy.Die lets the ship run on).
	/// </summary>
	void UpdateBoss ()
	{
		PlayerController player = PlayerController.Instance();
		if (boss == null || !player.alive)
			return;
		
		if (!player.bossBattle)
		{
			if (boss.transform.position.x - player.transform.position.x <= bossStopDist && boss.GetComponent(typeof(UpDownPath)) == null)
			{
				boss.StopPath();
				player.bossBattle = true;
				bossToggle = 0;
			}
			return;
		}
		
		bossToggle += TimerController.deltaTime;
		if (bossToggle >= bossAttackInterval)
		{
			bossToggle = 0;
			DamageExplosion blast = ((GameObject)Instantiate(blastPrefab, player.transform.position, Quaternion.identity)).GetComponent(typeof(DamageExplosion)) as DamageExplosion;
			blast.damage = bossDamage;
		}
	}
	
	public virtual void Spawn (EnemyWave _wave)
	{
		if (_wave.boss)
			enemyWarning.Alert();
		
		for (int i = 0; i < _wave.count; i++)
		{
			Vector3 pos = new Vector3(Camera.main.transform.position.x + spawnDist + i * 150, _wave.boss ? 0 : Random.Range(-spawnHeight, spawnHeight), 0);
			GameObject go = (GameObject)Instantiate(enemyPrefabs[(int)_wave.type], pos, Quaternion.identity);
			go.name = _wave.type.ToString();
			
			Enemy ene = go.GetComponent(typeof(Enemy)) as Enemy;
			ene.type = _wave.type;
			ene.boss = _wave.boss;
			ene.SetMaxHP(_wave.hp * (1 + roundHP * round));
			ene.SetOriginSpeed(_wave.speed);
			ene.SetSpeedFactor(1 + 0.1f * round);
			ene.Score = _wave.score;
			ene.Coins = _wave.coins;
			ene.SetCoinsFactor(GetCurLevel().coinsFactor);
			ene.LevelUp(round);
			enemies.Add(ene);
			
			if (_wave.boss)
			{
				boss = ene;
				bossDamage = bossAttackDamage * (1 + round);
			}
		}
	}
	
	public virtual void RemoveEnemy (Enemy _enemy)
	{
		enemies.Remove(_enemy);
		if (_enemy == boss)
			boss = null;
		Destroy(_enemy.gameObject);
	}
	
	/// <summary>
	/// The nearest living enemy that can be hurt, for a cat at _from.
	/// </summary>
	public virtual Enemy GetTarget (Vector3 _from)
	{
		Enemy target = null;
		float best = float.MaxValue;
		
		for (int i = 0; i < enemies.Count; i++)
		{
			Enemy ene = enemies[i];
			if (ene == null || !ene.ent.alive || ene.CheckDistance())
				continue;
			
			float d = Mathf.Abs(ene.transform.position.x - _from.x);
			if (d < best)
			{
				best = d;
				target = ene;
			}
		}
		return target;
	}
	
	/// <summary>
	/// True while the enemy at _t, _distance wide each side, is still beyond the screen's right
	/// edge: StraightPath brings it in fast till then.
	/// </summary>
	public virtual bool CheckCenterDistance (Transform _t, float _distance)
	{
		return _t.position.x - _distance > Camera.main.transform.position.x + screenHalfWidth;
	}
}
