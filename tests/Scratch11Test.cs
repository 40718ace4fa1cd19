using System.Reflection;
using Xunit;
using Xunit.Abstractions;
using UnityEngine;

public class Scratch11Test
{
	ITestOutputHelper o;
	public Scratch11Test (ITestOutputHelper o) { this.o = o; }

	static T Root<T> () where T : Component
	{
		var roots = (System.Collections.Generic.List<GameObject>)typeof(Program).GetField("roots", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		return roots.Find(g => g.GetComponent<T>() != null).GetComponent<T>();
	}

	[Fact]
	public void Explore ()
	{
		Play play = new Play().ToHub();
		Database d = Database.Instance();
		ScoreManager sm = ScoreManager.Instance();
		EnemyManager em = EnemyManager.Instance();
		PlayerController pc = PlayerController.Instance();
		GameManager gm = GameManager.Instance();
		em.levels[13].enemies = new[] { new EnemyWave { distance = 3, type = EnemyType.BossShip, hp = 400, boss = true, score = 500, coins = 100 } };
		play.Do("tap ReadyMenu/readyBtn", "wait 1", "tap ReadyPanel/playBtn", "wait 2.5");
		for (int k = 0; k < 14; k++) {
		string sc = play.Do("wait 0.5", "screen");
		o.WriteLine("t " + k + " dist " + sm.distance + " bgm " + gm.bgm.clip.name + " " + gm.bgm.isPlaying + " boss " + pc.bossBattle + " en " + em.enemies.Count + " chest " + ChestManager.Instance().GetLength() + " warn " + sc.Contains("enemyWarning") + " score " + sm.score + (em.enemies.Count > 0 ? " hp " + em.enemies[0].HP + " path " + (em.enemies[0].GetComponent<UpDownPath>() != null) : ""));
		}
		o.WriteLine(play.Screen());
	}
}
