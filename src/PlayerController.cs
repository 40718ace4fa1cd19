using UnityEngine;

/// <summary>
/// The player's ship. It advances at speed (its distance is the run's distance) with the camera
/// following, stops for a boss (bossBattle) and runs on after it, carries the team's cats at its
/// equip slots and its skill, takes hurt from enemies that crash into it and from enemy blasts,
/// and ends the run when its armor is gone.
/// </summary>
public class PlayerController : MonoBehaviour
{
	static PlayerController instance;
	
	public float speed = 300;
	public float unitsPerKm = 150;
	// The camera looks this far ahead of the ship.
	public float cameraOffset = 300;
	public int baseArmor = 100;
	public int armorPerLevel = 20;
	// What an enemy crashing into the ship takes from the armor, at least.
	public int crashDamage = 20;
	public float slotSpacing = 80;
	public ShipSkill skill;
	
	[HideInInspector] public EquipSlot[] equipSlots = new EquipSlot[0];
	[HideInInspector] public bool alive;
	[HideInInspector] public bool bossBattle;
	[HideInInspector] public float armor;
	[HideInInspector] public int maxArmor;
	
	bool running;
	Vector3 homePos;
	
	public static PlayerController Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(PlayerController)) as PlayerController;
		return instance;
	}
	
	public virtual void Awake ()
	{
		instance = this;
		homePos = transform.position;
	}
	
	/// <summary>
	/// Readies the ship for a run from its start: armor by its level, the skill anew.
	/// </summary>
	public virtual void StartRun (int _level)
	{
		gameObject.SetActive(true);
		transform.position = homePos;
		
		maxArmor = baseArmor + armorPerLevel * _level;
		armor = maxArmor;
		alive = true;
		running = true;
		bossBattle = false;
		MenuSystem.Instance().inGameUI.SetArmorValue(1);
		
		if (skill != null)
		{
			skill.rebornFunc();
			skill.LevelUp(_level);
			skill.charge = 0;
		}
		UpdateCamera();
	}
	
	/// <summary>
	/// _count empty equip slots, in a row along the deck.
	/// </summary>
	public virtual EquipSlot[] SetupSlots (int _count)
	{
		for (int i = 0; i < equipSlots.Length; i++)
		{
			if (equipSlots[i] != null)
				Destroy(equipSlots[i].gameObject);
		}
		
		equipSlots = new EquipSlot[_count];
		for (int i = 0; i < _count; i++)
		{
			GameObject slot = new GameObject("slot" + i);
			slot.transform.parent = transform;
			slot.transform.localPosition = new Vector3(slotSpacing * (1 - i), 40, -1);
			equipSlots[i] = slot.AddComponent(typeof(EquipSlot)) as EquipSlot;
		}
		return equipSlots;
	}
	
	public virtual void Update ()
	{
		if (!alive)
			return;
		
		if (running && !bossBattle)
		{
			Vector3 pos = transform.position;
			pos.x += speed * TimerController.deltaTime;
			transform.position = pos;
		}
		
		ScoreManager.Instance().SetDistance((transform.position.x - homePos.x) / unitsPerKm);
		UpdateCamera();
	}
	
	void UpdateCamera ()
	{
		Transform cam = Camera.main.transform;
		cam.position = new Vector3(transform.position.x + cameraOffset, transform.position.y, cam.position.z);
	}
	
	public virtual void Hurt (int _damage, HurtType _type)
	{
		if (!alive || Time.timeScale == 0)
			return;
		
		armor -= _damage;
		MenuSystem.Instance().inGameUI.SetArmorValue(armor / maxArmor);
		CameraController.Instance().ShakeCamera(5, 0.3f);
		
		if (armor <= 0)
			Die();
	}
	
	public virtual void Die ()
	{
		if (!alive)
			return;
		
		alive = false;
		running = false;
		MenuSystem.Instance().countDownMenu.HideMenu();
		Time.timeScale = 1;
		
		AudioManager am = AudioManager.Instance();
		am.PlaySFX(am.explosion[Random.Range(0, am.explosion.Length)]);
		GameManager.Instance().GameOver();
	}
	
	/// <summary>
	/// Leaves the stage: the ship is put away until the next run.
	/// </summary>
	public virtual void Leave ()
	{
		alive = false;
		running = false;
		gameObject.SetActive(false);
	}
	
	public virtual void Run ()
	{
		running = true;
	}
	
	// A kill cheers a cat of the team up.
	public virtual void ReactEnemyKilled ()
	{
		if (equipSlots.Length == 0)
			return;
		
		EquipSlot slot = equipSlots[Random.Range(0, equipSlots.Length)];
		if (slot != null && slot.cat != null)
			slot.cat.ShowText("^o^", 1, false);
	}
	
	public virtual void ResumeCountDown ()
	{
		MenuSystem.Instance().countDownMenu.ShowMenu();
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if (!other.gameObject.CompareTag("Enemy"))
			return;
		
		Enemy ene = other.gameObject.GetComponent(typeof(Enemy)) as Enemy;
		if (ene != null && ene.ent.alive)
			Hurt(Mathf.Max((int)ene.GetHitHurt(), crashDamage), HurtType.Crash);
	}
}
