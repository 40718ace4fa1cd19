/*
 * Runs stage 13 from the hub and checks in-game rules: range, freezing and damage, kill counting,
 * scores and coins, pausing, skills, boss fights and the result when the ship is lost. Depart
 * reaches the stage, swaps in a team and the enemy waves, and taps play. Spawn then places a still
 * enemy at a set distance from the ship, so damage can be checked directly on its HP.
 */
using UnityEngine;
using Xunit;

public class PlayTest
{
	// Departs from the hub with this team into stage 13 with these waves.
	static Play Depart (WeaponType[] team, params EnemyWave[] waves)
	{
		// The waves and team are replaced after the stage is chosen and before play is tapped, so
		// the run uses them.
		Play play = new Play().ToHub().ToStage(13);
		EnemyManager.Instance().levels[13].enemies = waves;
		Database.Instance().GetCurTeam().weapons = team;
		play.Do("tap ReadyMenu/readyBtn", "wait 1", "tap ReadyPanel/playBtn", "wait 2.5");
		return play;
	}

	// A still plane of 1000 HP, x ahead of the ship.
	static Enemy Spawn (float x)
	{
		EnemyManager em = EnemyManager.Instance();
		// Speed 0 keeps the enemy in place, and Spawn adds it at the end of the enemy list.
		em.Spawn(new EnemyWave { hp = 1000, speed = 0 });
		Enemy e = em.enemies[em.enemies.Count - 1];
		e.transform.position = PlayerController.Instance().transform.position + new Vector3(x, 0, 0);
		return e;
	}

	static WeaponType[] None = { WeaponType.None, WeaponType.None, WeaponType.None };

	[Fact]
	public void RunKillsEnemiesEarnsCoinsPausesAndEnds ()
	{
		Play play = new Play().ToHub().ToStage(13);
		ScoreManager sm = ScoreManager.Instance();
		// The "screen" command adds the screen text to what Do returns.
		string s = play.Do("tap ReadyMenu/readyBtn", "wait 1", "tap ReadyPanel/playBtn", "wait 10", "screen");
		Assert.True(sm.distance > 14 && sm.score > 0 && sm.coins > 0);
		Assert.Contains("InGameUI/coinsText: " + sm.coins + "\n", s);
		s = play.Do("tap InGameUI/pauseBtn", "wait 1", "screen");
		Assert.Contains("PauseMenu/missionPanel/textMission: Sail 30 km", s);
		float distance = sm.distance;
		// Resuming starts a countdown, and the distance does not grow while it runs.
		Assert.Contains("CountDownMenu/text: 2", play.Do("tap PauseMenu/resumeBtn", "wait 1", "screen"));
		Assert.Equal(distance, sm.distance);
		play.Do("wait 2.5");
		Assert.True(sm.distance > distance);
		play.Do("back");
		// Dying from the pause menu ends the run on the result menu.
		GameManager.Instance().pauseMenu.Die();
		s = play.Do("wait 2", "screen");
		Assert.Contains("ResultMenu/distanceText: " + (int)sm.distance + " km", s);
		Player p = Database.Instance().player;
		// The save's coins are the starting 4000 plus the run's coins, and the saved distance is
		// the run's distance cut to an int.
		Assert.Equal(new[] { 4000 + sm.coins, (int)sm.distance }, new[] { p.coins, p.distance });
	}

	[Fact]
	public void HurtFreezeBlastDeathAndEscape ()
	{
		Play play = Depart(None);
		ScoreManager sm = ScoreManager.Instance();
		Enemy e = Spawn(1600);
		play.Do("wait 0.1");
		// Not yet within startDist.
		e.Hurt(40, HurtType.Shell, WeaponType.MachineGun);
		Assert.Equal(1000, e.HP);
		// Moving the enemy 1000 closer puts it at 600, within range.
		e.transform.position -= new Vector3(1000, 0, 0);
		// Frozen, it takes double, the freezing hit too.
		e.Hurt(40, HurtType.Freeze, WeaponType.FrozenGun);
		e.Hurt(40, HurtType.Shell, WeaponType.MachineGun);
		Assert.Equal(840, e.HP);
		// A second later it is no longer frozen, and the two hits take 40 HP in all, 840 to 800.
		play.Do("wait 1");
		e.Hurt(40, HurtType.Shell, WeaponType.MachineGun);
		e.Hurt(50, HurtType.Explosion, WeaponType.BarrageLauncher);
		Assert.Equal(800, e.HP);
		// The first mission of stage 13 is made a machine-gun kill mission, so its progress counts
		// kills.
		MissionDetail kill = EnemyManager.Instance().levels[13].missions[0];
		kill.type = EMissionType.KillWithWeapon;
		kill.weaponType = WeaponType.MachineGun;
		// A second hit in the killing frame counts no second kill.
		e.Hurt(801, HurtType.Shell, WeaponType.MachineGun);
		e.Hurt(40, HurtType.Shell, WeaponType.MachineGun);
		Assert.Equal(1, kill.progress);
		play.Do("wait 0.1");
		// Plane: 10 points, 5 coins times the stage's coinsFactor 4.
		Assert.Equal(new[] { 10, 20, 1 }, new[] { sm.score, sm.coins, sm.chain });
		Assert.True(e == null);
		// An enemy 1600 behind the ship is removed without score or coins and resets the chain to
		// 0.
		Enemy f = Spawn(-1600);
		play.Do("wait 0.1");
		Assert.Equal(new[] { 10, 20, 0 }, new[] { sm.score, sm.coins, sm.chain });
		Assert.True(f == null);
		Assert.Empty(EnemyManager.Instance().enemies);

		// A crash of 100 ends the run, and the result follows after the wait.
		PlayerController.Instance().Hurt(100, HurtType.Crash);
		Assert.False(GameManager.Instance().playing);
		Assert.Contains("ResultMenu/distanceText", play.Do("wait 2", "screen"));
	}

	[Fact]
	public void RichCatCoinsHitTheEnemy ()
	{
		// The rich cat is the only weapon in the team, so any HP the enemy loses comes from its
		// coins.
		Play play = Depart(new[] { WeaponType.RichCat, WeaponType.None, WeaponType.None });
		Enemy e = Spawn(700);
		play.Do("wait 1.2");
		// Two coins of the level 0 cat's 40.
		Assert.Equal(920, e.HP);
	}

	[Fact]
	public void SkillOpensWithAnItemOrACharge ()
	{
		Play play = Depart(None);
		FireCannonController skill = (FireCannonController)PlayerController.Instance().skill;
		// ITEM_1 is the cannon item. With it in the bag, the skill button opens the fire stage and
		// uses up that item.
		Item cannon = Database.Instance().GetItemData("ITEM_1").item;
		ItemManager.Instance().AddItemToBag(cannon);
		Enemy e = Spawn(700);
		play.Do("wait 0.1", "tap InGameUI/skillBtn", "wait 1");
		Assert.True(skill.stage == 1 && skill.fire.firing);
		Assert.Equal(0, ItemManager.Instance().GetItemNumInBag(cannon));
		Assert.True(e.HP < 1000);
		// Tapping again after the fire closes the skill back to stage 0.
		play.Do("wait 2.5", "tap InGameUI/skillBtn");
		Assert.True(skill.stage == 0 && !skill.fire.firing);
		// A full charge shows the last energy point, and the skill then opens with no item in the
		// bag.
		skill.charge = skill.interval;
		Assert.Contains("InGameUI/energy2/point", play.Do("wait 0.1", "screen"));
		Assert.DoesNotContain("InGameUI/energy0", play.Do("tap InGameUI/skillBtn", "screen"));
		Assert.Equal(1, skill.stage);
	}

	[Fact]
	public void BossWarnsStopsTheShipAndDropsAChest ()
	{
		Play play = Depart(new[] { WeaponType.MachineGun, WeaponType.Cannon, WeaponType.RepairRobot },
			new EnemyWave { distance = 3, type = EnemyType.BossShip, hp = 400, boss = true, score = 500 });
		GameManager gm = GameManager.Instance();
		Assert.Contains("InGameUI/enemyWarning", play.Do("wait 1.5", "screen"));
		// During the warning the boss music is loaded but not yet playing.
		Assert.True(gm.bgm.clip == gm.bossBGM && !gm.bgm.isPlaying);
		// A plain alert during the boss's still lets its music start.
		EnemyManager.Instance().enemyWarning.NormalAlert();
		play.Do("wait 1");
		Assert.True(PlayerController.Instance().bossBattle);
		play.Do("wait 2");
		Assert.True(gm.bgm.clip == gm.bossBGM && gm.bgm.isPlaying);
		string s = play.Do("wait 2", "screen");
		// Once the team sinks the 400 HP boss, the boss battle ends, the game music returns, and a
		// chest and the wave's 500 points are credited.
		Assert.False(PlayerController.Instance().bossBattle);
		Assert.True(gm.bgm.clip == gm.gameBGM && gm.bgm.isPlaying);
		Assert.Contains("InGameUI/chestNumText: x1", s);
		Assert.Contains("InGameUI/scoreText: 500", s);
	}
}
