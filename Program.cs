/*
 * Builds the game's whole first scene in code and then runs the host loop on standard input.
 * BuildScene creates one root object per manager and menu type, loads their data through XmlSaver,
 * and wires child objects, prefabs and shared references between them. Get looks up a root by
 * component type, and Child, NewObject, NewHolder, NewEffect and NewBlast make the pieces. The cat
 * and enemy prefabs and the tutorial flows are made only after Host.EndScene, and the title menu
 * is shown last. BuildScene clears the root list first, so it can run again.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: builds what the game's first scene holds, then hands over to the host loop.
/// </summary>
public class Program
{
	/// <summary>
	/// The managers are created first and in this order. Their Instance() lookups used below find
	/// these objects.
	/// </summary>
	static Type[] managers = {
		typeof(Database), typeof(WeaponManager), typeof(ItemManager), typeof(StaminaManager), typeof(ProfileManager),
		typeof(AudioManager), typeof(InputManager), typeof(MenuSystem), typeof(MessageManager),
		typeof(ObjectiveCompleteNotification), typeof(DataAnalytics), typeof(ConfigHelper), typeof(DailyRewardManager),
		typeof(DailyMissionManager), typeof(ShopManager), typeof(GameManager), typeof(PlayerController),
		typeof(EnemyManager), typeof(MissionManager), typeof(ScoreManager), typeof(ChestManager),
		typeof(TutorialManager), typeof(UnlockManager), typeof(DialogManager), typeof(MenuBackground)
	};

	/// <summary>
	/// Only InfoMenu starts active among these; all the others are created hidden.
	/// </summary>
	static Type[] menus = {
		typeof(ReadyMenu), typeof(CatsMenu), typeof(CatSlotMenu), typeof(ShipsMenu), typeof(MapMenu),
		typeof(BaseMenu), typeof(ResultMenu), typeof(DailyLevelResultMenu), typeof(PauseMenu), typeof(CountDownMenu),
		typeof(InGameUI), typeof(InfoMenu), typeof(OptionMenu), typeof(ShopMenu), typeof(ShipBuyMenu),
		typeof(QuestionResultMenu), typeof(WaitingMenu), typeof(Tips), typeof(MessageBox), typeof(BagPanel),
		typeof(CatUpgradeMenu), typeof(CatUpgradePanel), typeof(CoinsPanel), typeof(DailyLevelPanel),
		typeof(DailyMissionPanel), typeof(DiscountPanel), typeof(LevelDetailPanel), typeof(LevelupPanel),
		typeof(MapPanel), typeof(NewbiePanel), typeof(PresentMenu), typeof(ReadyPanel), typeof(RemoveAdsPanel),
		typeof(ScreenShotPanel), typeof(SharePanel), typeof(ShipUpgradeMenu), typeof(SkillPanel), typeof(SlotPanel),
		typeof(SubshipMenu), typeof(TutorialGoalTip), typeof(TutorialBasementTip), typeof(TutorialCatsTip),
		typeof(TutorialCatTeamTip), typeof(TutorialCatMoodTip),
		typeof(DebugInfo), typeof(DragTest), typeof(FacebookMgr), typeof(Dialog), typeof(TutorialCha)
	};

	public static void Main (string[] args)
	{
		BuildScene();
		// Runs only after the scene is fully built and the title menu shown.
		Host.Run(Console.In);
	}

	/// <summary>
	/// Every manager and menu as a root object named after its class, the data the scene held in the
	/// inspector, then the scene stand-in wires the rest and the scripts wake.
	/// </summary>
	public static void BuildScene ()
	{
		Host.Clear();
		Host.BeginScene();
		
		// Emptying the list stops Get from returning objects left over from an earlier build.
		roots.Clear();
		foreach(Type t in managers)
		{
			GameObject manager = new GameObject(t.Name);
			manager.AddComponent(t);
			roots.Add(manager);
		}
		
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent(typeof(Camera));
		cam.AddComponent(typeof(CameraController));
		cam.AddComponent(typeof(CameraFade));
		
		GameObject title = new GameObject("TitleMenu");
		title.AddComponent(typeof(TitleMenu));
		
		foreach(Type t in menus)
		{
			GameObject menu = new GameObject(t.Name);
			menu.AddComponent(t);
			// SetActive receives true only for InfoMenu.
			menu.SetActive(t == typeof(InfoMenu));
			roots.Add(menu);
		}
		
		Database db = Database.Instance();
		// Every Database table comes from the XML named here. The loop at 85 and the stage loop at
		// 202 depend on these lengths.
		db.player = XmlSaver.Load<Player>("Player");
		db.ships = XmlSaver.Load<ShipData[]>("Ships");
		db.rank = XmlSaver.Load<Rank[]>("Ranks");
		db.levelExp = XmlSaver.Load<int[]>("LevelExp");
		db.levelBonus = XmlSaver.Load<LevelBonus[]>("LevelBonus");
		db.items = XmlSaver.Load<Item[]>("Items");
		
		WeaponManager wm = WeaponManager.Instance();
		wm.weapons = XmlSaver.Load<Weapon[]>("Cats");
		CatUpgradePanel upgradePanel = Get<CatUpgradePanel>();
		// Makes one child named "upgrade" + i on the upgrade panel for each loaded weapon, so the
		// Cats data decides how many exist.
		for(int i = 0; i < wm.weapons.Length; i++)
			wm.weapons[i].upgradeMenu = Child<Transform>(upgradePanel, "upgrade" + i).gameObject;
		// Indexes the loaded array by the enum value, so the Cats data must list the rich cat at
		// that position.
		wm.weapons[(int)WeaponType.RichCat].upgradeMenu.AddComponent<RichCatPreview>();
		upgradePanel.upgradeBtn = Child<CustomButton>(upgradePanel, "upgradeBtn");
		upgradePanel.upgradeBtn.gameObject.AddComponent(typeof(MenuButton));
		
		EnemyManager em = EnemyManager.Instance();
		em.levels = XmlSaver.Load<Level[]>("Levels");
		// The level preview is a single sprite, not one per level.
		em.levelPreview = new exSprite[] { Child<exSprite>(em, "levelPreview") };
		
		Clips(AudioManager.Instance());
		GameManager gm = GameManager.Instance();
		Clips(gm);
		// The music source is added after Clips, because Clips only fills clip fields.
		gm.bgm = gm.gameObject.AddComponent<AudioSource>();
		gm.bgm.loop = true;
		
		// The ship: hurt by what crashes into it, with its fire cannon.
		PlayerController pc = PlayerController.Instance();
		pc.tag = "Player";
		// A box of 160 by 80 by 10 around the ship.
		pc.gameObject.AddComponent<BoxCollider>().size = new Vector3(160, 80, 10);
		FireCannonController cannon = Child<FireCannonController>(pc, "skill");
		cannon.baseDamage = 50;
		cannon.baseFireInterval = 3;
		cannon.baseRangeWidth = 300;
		cannon.baseRangeLength = 1200;
		// The cannon's ship is its own child object, not the player's object.
		cannon.ship = cannon.gameObject;
		pc.skill = cannon;
		
		// The in-game texts and buttons are drawn by the in-game UI.
		InGameUI ui = Get<InGameUI>();
		ScoreManager sm = ScoreManager.Instance();
		sm.distanceText = Child<exSpriteFont>(ui, "distanceText");
		sm.scoreText = Child<exSpriteFont>(ui, "scoreText");
		sm.coinsText = Child<exSpriteFont>(ui, "coinsText");
		sm.chainText = Child<exSpriteFont>(ui, "chainText");
		gm.pauseBtn = Child<CustomButton>(ui, "pauseBtn");
		gm.skillBtn = Child<CustomButton>(ui, "skillBtn");
		em.enemyWarning = Child<EnemyWarning>(ui, "enemyWarning");
		
		// The in-game map bar (the way to the boss at 40 km), the skill's charge, a cloud drifting by.
		MapProgress map = Child<MapProgress>(ui, "mapProgress");
		map.player = pc.transform;
		// The bar's start and its map start are both the bar's own transform. Each end is a child
		// placed along local x.
		map.start = map.mapStart = map.transform;
		(map.end = Child<Transform>(map, "end")).localPosition = new Vector3(6000, 0, 0);
		(map.mapEnd = Child<Transform>(map, "mapEnd")).localPosition = new Vector3(300, 0, 0);
		// Three energy points, each with a point sprite that also gets a Renderer.
		cannon.energyPoints = new EnergyPoint[3];
		for(int i = 0; i < 3; i++)
		{
			cannon.energyPoints[i] = Child<EnergyPoint>(ui, "energy" + i);
			cannon.energyPoints[i].point = Child<exSprite>(cannon.energyPoints[i], "point");
			cannon.energyPoints[i].point.gameObject.AddComponent<Renderer>();
		}
		Cloud cloud = Child<Cloud>(ui, "cloud");
		cloud.myTransform = cloud.transform;
		// A negative speed, looping between the start at -700 and the end at 700.
		cloud.speed = -40;
		cloud.loop = true;
		(cloud.start = Child<Transform>(ui, "cloudStart")).localPosition = new Vector3(-700, 0, 0);
		(cloud.end = Child<Transform>(ui, "cloudEnd")).localPosition = new Vector3(700, 0, 0);
		// Has no parent, so the holder is an inactive root.
		Transform prefabs = NewHolder("Prefabs", null);
		ui.chestPrefab = NewObject("Chest", prefabs, typeof(DropChestAnimHandler));
		// The coin burst disappears half a second after it is spawned.
		db.boomCoins = NewEffect("CoinBurst", prefabs, 0.5f);
		
		// One empty icon object per EMissionType name, kept in the order Enum.GetNames gives and
		// named with an "Icon" suffix, for example a name N becomes "NIcon".
		MissionManager.Instance().missionIcons = Array.ConvertAll(Enum.GetNames(typeof(EMissionType)), n => NewObject(n + "Icon", prefabs));
		
		// The mission row that the mission boards copy; its grade is a sprite.
		MissionItem missionItem = NewObject("MissionItem", prefabs, typeof(MissionItem)).GetComponent<MissionItem>();
		// The grade object carries both an exSpriteAnimation and an exSprite.
		missionItem.grade = Child<exSpriteAnimation>(missionItem, "grade");
		missionItem.grade.gameObject.AddComponent<exSprite>();
		(Get<DailyLevelResultMenu>().missionBoard = Child<MissionBoard>(Get<DailyLevelResultMenu>(), "missionBoard")).missionItemPrefab = missionItem.gameObject;
		(Get<PauseMenu>().missionBoard = Child<MissionBoard>(Get<PauseMenu>(), "missionBoard")).missionItemPrefab = missionItem.gameObject;
		
		// One team bar and one ship board serve every menu that names one.
		ReadyMenu rm = Get<ReadyMenu>();
		ReadyPanel rp = Get<ReadyPanel>();
		BaseMenu bm = Get<BaseMenu>();
		TutorialManager tm = TutorialManager.Instance();
		// Chained assignment gives the ready menu, ready panel and base menu the same team bar.
		// Its select bar is shared the same way.
		rp.catTeamBar = rm.catTeamBar = bm.catTeamBar = Child<CatTeamBar>(rp, "catTeamBar");
		rp.catSelectBar = bm.catSelectBar = rp.catTeamBar.catSelectBar = Child<CatSelectBar>(rp.catTeamBar, "catSelectBar");
		rm.shipSelectBoard = Child<ShipSelectBoard>(rm, "shipSelectBoard");
		// All five fields end up pointing at the single board created at 163.
		bm.shipBoard = tm.shipBoard = Get<ShipBuyMenu>().shipBoard = Get<ShopMenu>().shipBoard = rm.shipSelectBoard;
		rp.scrollingList = Child<ScrollingBlockList>(rp, "scrollingList");
		// The ready panel's list has two blocks. The present list at 176 has one block per pack.
		rp.scrollingList.blockNum = 2;
		
		// The base screen's ship tip: the hidden tap layer over the board, the ship upgrade button, the tip bar.
		tm.tapBtn = Child<CustomButton>(NewHolder("tapLayer", bm.transform), "tapBtn");
		tm.shipUpgradeBtn = Child<Transform>(bm, "shipUpgradeBtn");
		(tm.tipBar = Child<TipBar>(bm, "tipBar")).gameObject.SetActive(false);
		
		// The six present packs.
		PresentMenu pm = Get<PresentMenu>();
		pm.scrollingList = Child<ScrollingBlockList>(pm, "scrollingList");
		// The list sizes come from presents, which has six entries. Every array below is sized to
		// match.
		pm.scrollingList.blockNum = presents.Length;
		pm.presentButtons = new CustomButton[presents.Length];
		pm.presentGotButtons = new GameObject[presents.Length];
		pm.presentText = new exSpriteFont[presents.Length];
		for(int i = 0; i < presents.Length; i++)
		{
			Transform pack = Child<Transform>(pm.scrollingList, "pack" + i);
			// Packs sit 960 apart along x, for example pack3 at 2880.
			pack.localPosition = new Vector3(960 * i, 0, 0);
			pm.presentText[i] = Child<exSpriteFont>(pack, "text");
			pm.presentText[i].text = presents[i];
			pm.presentButtons[i] = Child<CustomButton>(pack, "buyBtn");
			pm.presentGotButtons[i] = Child<Transform>(pack, "gotBtn").gameObject;
		}
		
		// The shop's packs, and the menus it checks on closing.
		ShopMenu shop = Get<ShopMenu>();
		shop.catsMenu = Get<CatsMenu>().gameObject;
		shop.shipBuyMenu = Get<ShipBuyMenu>().gameObject;
		shop.shipUpgradeMenu = Get<ShipUpgradeMenu>().gameObject;
		// Each pack carries coins or fish but not both: 60000 coins with 0 fish, and 0 coins with
		// 60 fish.
		shop.shopItems = new ShopPack[] { Pack(shop, "coins_pack", 60000, 0), Pack(shop, "fish_pack", 0, 60) };
		
		// The stage map: a button for each stage on the map panel, the map menu's stages in a row.
		MapPanel mapPanel = Get<MapPanel>();
		MapMenu mapMenu = Get<MapMenu>();
		MapSelect mapSelect = mapMenu.mapSelect = Child<MapSelect>(mapMenu, "mapSelect");
		mapSelect.target = Child<Transform>(mapSelect, "target");
		// One stage button and one MapLevel for each level loaded at 92. The levels sit 400 apart,
		// so level 2 is at x 800.
		for(int i = 0; i < em.levels.Length; i++)
		{
			Child<CustomButton>(mapPanel, "stage" + i).gameObject.AddComponent<MapButon>().stageIndex = i;
			MapLevel mapLevel = Child<MapLevel>(mapSelect.target, "level" + i);
			mapLevel.stageIndex = i;
			mapLevel.transform.localPosition = new Vector3(400 * i, 0, 0);
		}
		// Reset runs in the editor, on the map shown.
		mapMenu.gameObject.SetActive(true);
		// The menu is switched on only around this call and hidden again right after.
		mapSelect.Reset();
		mapMenu.gameObject.SetActive(false);
		MapParellax parellax = Child<MapParellax>(mapMenu, "background");
		// The background follows the same target that MapSelect moves, at half its motion.
		parellax.target = mapSelect.target;
		parellax.factor = 0.5f;
		parellax.Reset();
		
		MessageBox mb = Get<MessageBox>();
		mb.textDescription = Child<exSpriteFont>(mb, "textDescription");
		mb.wrapText = mb.textDescription.gameObject.AddComponent<WrapText>();
		// Each assignment creates a button and then a "text" child under it. Only the OK label
		// gets text here.
		mb.textYes = Child<exSpriteFont>(mb.yesBtn = Child<CustomButton>(mb, "yesBtn"), "text");
		mb.textNo = Child<exSpriteFont>(mb.noBtn = Child<CustomButton>(mb, "noBtn"), "text");
		mb.textOK = Child<exSpriteFont>(mb.okBtn = Child<CustomButton>(mb, "okBtn"), "text");
		mb.textOK.text = "OK";
		mb.textMid = Child<exSpriteFont>(mb.midBtn = Child<CustomButton>(mb, "midBtn"), "text");
		
		// Sets a tap interval of 1 on all five tip menus.
		Get<Tips>().tapInterval = Get<TutorialBasementTip>().tapInterval = Get<TutorialCatsTip>().tapInterval = 1;
		Get<TutorialCatTeamTip>().tapInterval = Get<TutorialCatMoodTip>().tapInterval = 1;
		
		// The option check boxes are buttons themselves.
		OptionMenu om = Get<OptionMenu>();
		// Each option field gets a CheckBox that sits on the same object as its CustomButton.
		om.sfxBtn = Check(om, "sfxBtn");
		om.bgmBtn = Check(om, "bgmBtn");
		om.tutorialBtn = Check(om, "tutorialBtn");
		
		// The slot menu's labels that the code shows without setting their text.
		CatSlotMenu slot = Get<CatSlotMenu>();
		(slot.tAdvanceFish = Child<exSpriteFont>(slot, "tAdvanceFish")).text = "x15";
		(slot.normalFreeText = Child<exSpriteFont>(slot, "normalFreeText")).text = "FREE";
		(slot.textFree = Child<exSpriteFont>(slot, "textFree")).text = "FREE";
		
		Host.EndScene();
		
		// Built after the wiring, which would fill the prefabs' empty fields.
		Cats(gm);
		Enemies(em);
		
		// The ships placeholder takes taps through its collider.
		rm.shipsEmptyBtn.gameObject.AddComponent<BoxCollider>();
		
		// Eight flows in this fixed order. The subclass flows get no buttons, so their targets
		// become an empty array.
		tm.flows = new TutorialFlow[] { Flow<TutorialFlow>(tm, rm.itemBtn), Flow<TutorialFlow>(tm, rm.catsBtn, upgradePanel.upgradeBtn),
			Flow<TutorialSlotCat>(tm), Flow<TutorialFlow>(tm, rm.shipsBtn), Flow<TutorialFlow>(tm, rm.presentBtn, pm.presentButtons[0]),
			Flow<TutorialDeparture>(tm), Flow<TutorialFlow>(tm, rm.catsBtn), Flow<TutorialSelectNewCat>(tm) };
		
		// Called last, once the tutorial flows exist.
		title.GetComponent<TitleMenu>().ShowMenu();
	}
	
	/// <summary>
	/// Six pack labels. Their count sets how many packs the present menu builds.
	/// </summary>
	static string[] presents = {
		"火焰炮 x5\n护盾 x5",
		"小鱼干 x50\n金币 x50000\n磁铁 x2\n加速 x2\n护盾 x5",
		"3只猫咪",
		"小鱼干 x200\n金币 x30000\n火焰炮 x15\n3只猫咪",
		"渔船\n小鱼干 x300\n火焰炮 x30\n护盾 x10",
		"小鱼干 x500\n火焰炮 x10\n护盾 x10"
	};
	
	/// <summary>
	/// Holds only the manager and menu roots. The camera and the title menu are not in it, so Get
	/// cannot find them.
	/// </summary>
	static System.Collections.Generic.List<GameObject> roots = new System.Collections.Generic.List<GameObject>();
	
	public static T Get<T> () where T : Component
	{
		// Returns the first root that has a T. If no root has one, Find yields null and the
		// GetComponent call on it throws.
		return roots.Find(g => g.GetComponent<T>() != null).GetComponent<T>();
	}
	
	static T Child<T> (Component parent, string name) where T : Component
	{
		// Creates a new child on every call, so two calls with the same name give two separate
		// objects.
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		// For Transform, the object's existing transform is returned. Other types are added unless
		// the object already has one.
		return go.GetComponent<T>() ?? (T)go.AddComponent(typeof(T));
	}
	
	static ShopPack Pack (ShopMenu shop, string product, int coins, int fish)
	{
		// The pack is named after its product, and its price label is fixed text.
		ShopPack pack = Child<ShopPack>(shop, product);
		pack.product = product;
		pack.coins = coins;
		pack.fish = fish;
		pack.textMoney = Child<exSpriteFont>(pack, "textMoney");
		pack.textMoney.text = "￥6";
		return pack;
	}
	
	static CheckBox Check (Component parent, string name)
	{
		// The CheckBox is added to the same object as the button it holds.
		CustomButton btn = Child<CustomButton>(parent, name);
		CheckBox box = btn.gameObject.AddComponent<CheckBox>();
		box.btn = btn;
		return box;
	}
	
	/// <summary>
	/// A tutorial flow; a plain one points at the buttons given, one stage each.
	/// </summary>
	static TutorialFlow Flow<T> (TutorialManager tm, params CustomButton[] targets) where T : TutorialFlow
	{
		// Each flow is named after its type, so the plain flows all share the name "TutorialFlow".
		T flow = Child<T>(tm, typeof(T).Name);
		flow.targets = Array.ConvertAll(targets, b => b.gameObject);
		return flow;
	}
	
	/// <summary>
	/// Audio clips are names here.
	/// </summary>
	static void Clips (object script)
	{
		// GetFields returns public fields only. Fields of any type other than AudioClip and
		// AudioClip[] are left as they are.
		foreach(FieldInfo f in script.GetType().GetFields())
		{
			if(f.FieldType == typeof(AudioClip))
				f.SetValue(script, new AudioClip(f.Name));
			else if(f.FieldType == typeof(AudioClip[]))
				f.SetValue(script, new AudioClip[] { new AudioClip(f.Name + "0"), new AudioClip(f.Name + "1") });
		}
	}
	
	/// <summary>
	/// An inactive holder (of prefabs, or a hidden layer): what lies under it stays selfActive, so a
	/// prefab's copies come out active, as a prefab's do.
	/// </summary>
	static Transform NewHolder (string name, Transform parent)
	{
		GameObject holder = new GameObject(name);
		// Made inactive before it is parented, and a null parent leaves it at the root.
		holder.SetActive(false);
		holder.transform.parent = parent;
		return holder.transform;
	}
	
	static GameObject NewObject (string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		// Set after parenting, so the object sits at its parent's origin.
		go.transform.localPosition = Vector3.zero;
		foreach(Type t in components)
			go.AddComponent(t);
		return go;
	}
	
	// A passing effect that goes after life seconds.
	static GameObject NewEffect (string name, Transform parent, float life)
	{
		GameObject go = NewObject(name, parent, typeof(Entity));
		// The effect destroys itself life seconds after it appears.
		go.GetComponent<Entity>().SetAutoDestroy(true, life);
		return go;
	}
	
	static GameObject NewBlast (string name, Transform parent, WeaponFlag flag, float radius)
	{
		// The blast's particle emitter is stored as its boom, its collider radius sets its reach,
		// and it is marked to be destroyed.
		GameObject go = NewObject(name, parent, typeof(SphereCollider), typeof(ParticleEmitter), typeof(DamageExplosion));
		go.GetComponent<SphereCollider>().radius = radius;
		DamageExplosion blast = go.GetComponent<DamageExplosion>();
		blast.boom = go.GetComponent<ParticleEmitter>();
		blast.flag = flag;
		blast.toDestroy = true;
		return go;
	}
	
	/// <summary>
	/// The cats by (int)WeaponType: the rich cat with its guard and coins, the beam cats with their
	/// beams, the dragon ball cat with its ball, the frozen gun's freezing hit, the barrage
	/// launcher's blasts, and a plain hit for the others.
	/// </summary>
	static void Cats (GameManager gm)
	{
		Array weapons = Enum.GetValues(typeof(WeaponType));
		// One slot fewer than the enum has values, because None gets no prefab. Each prefab is
		// stored at index (int)weapon.
		gm.catPrefabs = new GameObject[weapons.Length - 1];
		Transform holder = NewHolder("prefabs", gm.transform);
		// This one boom effect is shared by the dragon ball and serves only the cats.
		GameObject boom = NewEffect("Boom", holder, 0.5f);
		foreach(WeaponType weapon in weapons)
		{
			if(weapon == WeaponType.None)
				continue;
			GameObject go;
			if(weapon == WeaponType.RichCat)
			{
				go = NewObject(weapon.ToString(), holder, typeof(RichCatController));
				RichCatController rich = go.GetComponent<RichCatController>();
				rich.guard = NewObject("guard", go.transform, typeof(Animator), typeof(RichCatGuardAnimation)).GetComponent<RichCatGuardAnimation>();
				rich.guard.cat = rich;
				// The coin prefab sits under the holder, not under the cat, with a radius of 20.
				rich.coinPrefab = NewObject("Coin", holder, typeof(SphereCollider), typeof(Entity), typeof(CoinsBullet));
				rich.coinPrefab.GetComponent<SphereCollider>().radius = 20;
			}
			else if(weapon == WeaponType.BeamGun || weapon == WeaponType.LaserGun)
			{
				go = NewObject(weapon.ToString(), holder, typeof(BeamWeaponController));
				BeamWeaponController bwc = go.GetComponent<BeamWeaponController>();
				BeamWeapon bw = NewObject("beamWeapon", go.transform, typeof(BeamWeapon)).GetComponent<BeamWeapon>();
				bw.beamHalo = NewObject("halo", bw.transform, typeof(exSpriteAnimation)).GetComponent<exSpriteAnimation>();
				bw.beamAnimation = NewObject("shot", bw.transform, typeof(exSpriteAnimation)).GetComponent<exSpriteAnimation>();
				bw.beam = NewObject("beam", bw.transform, typeof(BoxCollider), typeof(Beam)).GetComponent<Beam>();
				BoxCollider col = bw.beam.GetComponent<BoxCollider>();
				// The box is 1000 long and centered at x 500, so it spans from the weapon's origin
				// to x 1000 and is 30 high.
				col.size = new Vector3(1000, 30, 10);
				col.center = new Vector3(500, 0, 0);
				// The beam starts hidden. Beam.Reset shows it and Beam.Update hides it again after
				// lifeTime.
				bw.beam.gameObject.SetActive(false);
				bwc.beamWeapons = new BeamWeapon[] { bw };
				bwc.receiver = NewObject("receiver", go.transform, typeof(BeamAnimationReceiver)).GetComponent<BeamAnimationReceiver>();
				bwc.receiver.bwc = bwc;
			}
			else
			{
				go = NewObject(weapon.ToString(), holder, typeof(CatController));
				CatController cat = go.GetComponent<CatController>();
				if(weapon == WeaponType.FrozenGun)
					cat.hurtType = HurtType.Freeze;
				else if(weapon == WeaponType.BarrageLauncher)
				{
					cat.blastPrefab = NewObject("Barrage", holder, typeof(ExplosionGenerator));
					ExplosionGenerator gen = cat.blastPrefab.GetComponent<ExplosionGenerator>();
					// Each barrage fires three player blasts 0.15 seconds apart within a radius of
					// 80. Each blast has a collider radius of 60.
					gen.boom = NewBlast("Blast", holder, WeaponFlag.Player, 60);
					gen.count = 3;
					gen.interval = 0.15f;
					gen.radius = 80;
				}
				else if(weapon == WeaponType.Dragonball)
				{
					cat.shellPrefab = NewObject("Ball", holder, typeof(SphereCollider), typeof(Entity), typeof(ParticleEmitter), typeof(DragonBall));
					cat.shellPrefab.GetComponent<SphereCollider>().radius = 25;
					DragonBall ball = cat.shellPrefab.GetComponent<DragonBall>();
					ball.ent = cat.shellPrefab.GetComponent<Entity>();
					ball.trail = cat.shellPrefab.GetComponent<ParticleEmitter>();
					ball.head = NewObject("head", cat.shellPrefab.transform);
					ball.boom = boom;
					ball.speed = 900;
					ball.lifeTime = 1.5f;
				}
			}
			// For the rich and beam cats, this only finds a component if their controllers are
			// CatController types.
			CatController controller = go.GetComponent<CatController>();
			controller.weaponType = weapon;
			controller.text = NewObject("text", go.transform, typeof(exSpriteFont)).GetComponent<exSpriteFont>();
			// The text label starts hidden.
			controller.text.gameObject.SetActive(false);
			gm.catPrefabs[(int)weapon] = go;
		}
	}
	
	/// <summary>
	/// The enemies by (int)EnemyType, each with its collider, path, HP bar (shown for bosses) and
	/// blasts; a balloon, and the enemy's blast at the ship.
	/// </summary>
	static void Enemies (EnemyManager em)
	{
		Transform holder = NewHolder("prefabs", em.transform);
		GameObject boom = NewEffect("Boom", holder, 0.5f);
		GameObject coinBurst = NewEffect("CoinBurst", holder, 0.5f);
		Array types = Enum.GetValues(typeof(EnemyType));
		// Indexed by position in Enum.GetValues, which lists values in sorted order. Every enemy
		// type gets a prefab.
		em.enemyPrefabs = new GameObject[types.Length];
		for(int i = 0; i < types.Length; i++)
		{
			EnemyType type = (EnemyType)types.GetValue(i);
			GameObject go = NewObject(type.ToString(), holder, typeof(BoxCollider), typeof(Entity), typeof(Enemy), typeof(StraightPath), typeof(exSprite));
			go.tag = "Enemy";
			BoxCollider col = go.GetComponent<BoxCollider>();
			// The boss ship gets a 240 by 200 box and every other enemy gets 100 by 60. The box is
			// a trigger.
			col.size = type == EnemyType.BossShip ? new Vector3(240, 200, 10) : new Vector3(100, 60, 10);
			col.isTrigger = true;
			Enemy ene = go.GetComponent<Enemy>();
			ene.ent = go.GetComponent<Entity>();
			ene.ent.alive = true;
			ene.graphics = new exSprite[] { go.GetComponent<exSprite>() };
			// An empty array, so no level objects are attached to the enemy.
			ene.levelsObj = new GameObject[0];
			ene.boom = boom;
			ene.boom_coin = coinBurst;
			GameObject hp = NewObject("hp", go.transform);
			// Sits 20 above the box's top edge, at y 120 for the boss and 50 for the others, and
			// one unit in front at z -1.
			hp.transform.localPosition = new Vector3(0, col.size.y / 2 + 20, -1);
			ene.bar = NewObject("bar", hp.transform, typeof(HPbar)).GetComponent<HPbar>();
			// The bar uses its own transform as the part it resizes.
			ene.bar.bar = ene.bar.transform;
			em.enemyPrefabs[i] = go;
		}
		em.balloonPrefab = NewObject("Balloon", holder, typeof(DragCat));
		em.balloonPrefab.GetComponent<DragCat>().ballon = NewObject("ballon", em.balloonPrefab.transform, typeof(exSprite), typeof(Animator)).GetComponent<exSprite>();
		// Same as the barrage blast but flagged for the enemy, with a radius of 80.
		em.blastPrefab = NewBlast("EnemyBlast", holder, WeaponFlag.Enemy, 80);
	}
}
