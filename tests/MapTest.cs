/*
 * Checks the stage map panel and the swipeable map menu: when stages unlock, what each stage card
 * shows, which sound a tap plays, and that the chosen stage and downloaded level data survive a
 * rebuilt scene on the same save folder. Stored values are seeded in PlayerPrefs and the level
 * table before a panel is shown, and the panel is shown again after a change to see its effect.
 */
using Xunit;
using UnityEngine;

public class MapTest
{
	/// <summary>
	/// Clears the menu source's last clip, runs the command followed by one second, and returns the
	/// clip played in that time, or null if none played.
	/// </summary>
	static AudioClip Played (Play play, string command)
	{
		AudioSource menu = AudioManager.Instance().menuSource;
		menu.lastPlayed = null;
		play.Do(command, "wait 1");
		return menu.lastPlayed;
	}

	[Fact]
	public void SelectStageOnMapPanel ()
	{
		Play play = new Play().ToHub();
		PlayerPrefs.SetFloat("LevelMaxDistance13", 1234.5f);
		// A coinsFactor of 1.5 is shown as "+50 %", the part above 1 as a percentage.
		EnemyManager.Instance().levels[13].coinsFactor = 1.5f;
		MenuSystem.Instance().readyMenu.mapPanel.ShowMenu();
		play.Do("wait 1");
		string screen = play.Screen();
		Assert.Contains("MapPanel/stage0/selectObj", screen);
		Assert.Contains("MapPanel/stage2/tRequireLevel: Unlocks at LV.5", screen);
		Assert.Contains("MapPanel/stage13/tMaxDistance: 1234.5km", screen);
		Assert.Contains("MapPanel/stage13/tCoins: Coins +50 %", screen);
		Assert.DoesNotContain("MapPanel/stage13/lockObj", screen);

		// A stage locked by level plays the error clip and leaves the current stage at 0.
		Assert.Same(AudioManager.Instance().errorClip, Played(play, "tap MapPanel/stage2"));
		Assert.Equal(0, Database.Instance().GetCurStageIndex());
		play.Do("tap MapPanel/stage13", "wait 1");
		Assert.DoesNotContain("MapPanel/", play.Screen());

		// Rebuilding on the same folder shows the tapped stage was saved, and the preview now
		// shows it.
		new Play(play.dataDir).ToHub();
		Assert.Equal(13, Database.Instance().GetCurStageIndex());
		Assert.Contains("ReadyMenu/mapPreview/tName: Dragon Gate", play.Screen());
		EnemyManager.Instance().levels[13].expFactor = 1.5f;
		// The language switch redraws the preview at once, with an expFactor of 1.5 shown as "+50
		// %".
		Language.SwitchLanguage(LanguageCode.ZH);
		Assert.Contains("ReadyMenu/mapPreview/tExp: 经验 +50 %", play.Screen());
		Assert.Contains("ReadyMenu/mapPreview/tName: 龙门", play.Screen());
	}

	[Fact]
	public void UnlockByLevelOrStoredFlag ()
	{
		Play play = new Play().ToHub();
		// StageAvailable2 unlocks stage 2 below its level, and StageState1 marks stage 1 as new
		// while it stays locked.
		PlayerPrefs.SetInt("StageAvailable2", 1);
		PlayerPrefs.SetInt("StageState1", 1);
		// A stored distance of 1e9 is shown capped at 9999999 km.
		PlayerPrefs.SetFloat("LevelMaxDistance1", 1e9f);
		MapPanel panel = MenuSystem.Instance().readyMenu.mapPanel;
		panel.ShowMenu();
		play.Do("wait 1");
		string screen = play.Screen();
		Assert.Contains("MapPanel/stage1/lockObj", screen);
		Assert.Contains("MapPanel/stage1/sNew", screen);
		Assert.Contains("MapPanel/stage1/tMaxDistance: 9999999km", screen);
		Assert.DoesNotContain("MapPanel/stage2/lockObj", screen);
		play.Do("tap MapPanel/stage2");
		Assert.Equal(2, Database.Instance().GetCurStageIndex());

		// The map menu's stages follow the player level alone.
		Program.Get<MapMenu>().ShowMenu();
		play.Do("wait 1");
		Assert.Contains("MapMenu/mapSelect/target/level2/lockObj", play.Screen());
		// A level that is still locked is tinted gray on the map menu.
		Assert.Equal(Color.gray, Program.Get<MapMenu>().mapSelect.mapLevels[2].graphics.color);
		// After the added experience the panel, shown again, unlocks up to stage 12.
		Database.Instance().AddLevelExp(200000);
		panel.ShowMenu();
		play.Do("wait 1");
		Assert.DoesNotContain("MapPanel/stage12/lockObj", play.Screen());
	}

	[Fact]
	public void MapMenuSnapsAndSelects ()
	{
		Play play = new Play().ToHub();
		MapMenu menu = Program.Get<MapMenu>();
		MapSelect map = menu.mapSelect;
		AudioManager am = AudioManager.Instance();
		menu.ShowMenu();
		play.Do("wait 1");
		Assert.Equal(Color.white, map.mapLevels[0].graphics.color);

		// A 150 swipe is too short to change stage, so it plays no sound and snaps back to 0. A
		// rightward swipe at the first stage also stays at 0.
		Assert.Null(Played(play, "swipe MapMenu/mapSelect -150"));
		Assert.Equal(0, map.target.localPosition.x, 1);
		Assert.Null(Played(play, "swipe MapMenu/mapSelect 300"));
		Assert.Equal(0, map.target.localPosition.x, 1);
		// A 300 swipe moves one stage: the target goes to -400, the background moves half as far
		// to -200, and the push sound plays.
		Assert.Same(am.menuPush, Played(play, "swipe MapMenu/mapSelect -300"));
		Assert.Equal(-400, map.target.localPosition.x, 1);
		Assert.Equal(-200, menu.transform.Find("background").localPosition.x, 1);
		Assert.Equal(1, map.curIndex);

		// Stage 1 is still locked, so select plays the error clip. After the experience is added,
		// the same tap selects it.
		Assert.Same(am.errorClip, Played(play, "tap MapMenu/mapSelect/selectBtn"));
		Assert.Equal(0, Database.Instance().GetCurStageIndex());
		Assert.Equal(new Vector3(0, 180, -10), map.arrow.initPos);
		Database.Instance().AddLevelExp(100000);
		play.Do("tap MapMenu/mapSelect/selectBtn");
		Assert.Equal(1, Database.Instance().GetCurStageIndex());

		// The lock view of the detail panel has no play button, and the play view has one.
		map.detailPanel.ShowLockMenu();
		Assert.Contains("LevelDetailPanel/textTitle: Fish Market Bay", play.Screen());
		Assert.DoesNotContain("LevelDetailPanel/playBtn", play.Screen());
		map.detailPanel.ShowPlayMenu();
		Assert.Contains("LevelDetailPanel/playBtn", play.Screen());

		play.Do("back", "wait 1");
		Assert.DoesNotContain("MapMenu/", play.Screen());
		Assert.Contains("ReadyMenu/readyBtn", play.Screen());
	}

	[Fact]
	public void DownloadedLevelDecryptsAndLasts ()
	{
		Play play = new Play().ToHub();
		Level[] levels = EnemyManager.Instance().levels;
		// The encrypted copy of level 3 does not contain its name in plain text.
		string data = XmlSaver.Encrypt(XmlSaver.SerializeObject(levels[3], typeof(Level)));
		Assert.DoesNotContain("Level3_Name", data);
		// Loading it at index 2 replaces level 2 with the decrypted data and writes the name to
		// the log.
		Program.Get<MapMenu>().mapSelect.GetLevelData(2, data);
		Assert.Equal(7, EnemyManager.Instance().levels[2].requireLevel);
		Assert.Equal("Level Level3_Name Downloaded.\n", Program.Get<MapMenu>().mapSelect.tLog.text);

		// A rebuilt scene still has the downloaded level in slot 2, so the data was saved.
		new Play(play.dataDir);
		Assert.Equal("Level3_Name", EnemyManager.Instance().levels[2].name);
		Assert.Equal(levels[3].enemies.Length, EnemyManager.Instance().levels[2].enemies.Length);
	}
}
