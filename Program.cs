using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: builds what the game's first scene holds, then hands over to the host loop.
/// </summary>
public class Program
{
	static Type[] managers = {
		typeof(Database), typeof(WeaponManager), typeof(ItemManager), typeof(StaminaManager), typeof(ProfileManager),
		typeof(AudioManager), typeof(InputManager), typeof(MenuSystem), typeof(MessageManager),
		typeof(ObjectiveCompleteNotification), typeof(DataAnalytics), typeof(ConfigHelper), typeof(DailyRewardManager),
		typeof(DailyMissionManager), typeof(ShopManager), typeof(GameManager), typeof(PlayerController),
		typeof(EnemyManager), typeof(MissionManager), typeof(ScoreManager), typeof(ChestManager),
		typeof(TutorialManager), typeof(UnlockManager), typeof(DialogManager), typeof(MenuBackground)
	};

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
		
		foreach(Type t in managers)
			new GameObject(t.Name).AddComponent(t);
		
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
			menu.SetActive(false);
		}
		
		Database db = Database.Instance();
		db.player = XmlSaver.Load<Player>("Player");
		db.ships = XmlSaver.Load<ShipData[]>("Ships");
		db.rank = XmlSaver.Load<Rank[]>("Ranks");
		db.levelExp = XmlSaver.Load<int[]>("LevelExp");
		db.levelBonus = XmlSaver.Load<LevelBonus[]>("LevelBonus");
		db.items = XmlSaver.Load<Item[]>("Items");
		WeaponManager.Instance().weapons = XmlSaver.Load<Weapon[]>("Cats");
		EnemyManager.Instance().levels = XmlSaver.Load<Level[]>("Levels");
		
		Host.EndScene();
		
		title.GetComponent<TitleMenu>().ShowMenu();
	}
}
