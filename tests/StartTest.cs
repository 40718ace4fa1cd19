/*
 * Checks that the game moves from the title to the hub, and that progress saved in a data
 * directory carries over to a new session loaded from it.
 */
using Xunit;

public class StartTest
{
	[Fact]
	public void TitleLeadsToHub ()
	{
		Play play = new Play();
		Assert.Contains("TitleMenu/startBtn", play.Screen());
		Assert.DoesNotContain("ReadyMenu/readyBtn", play.Screen());
		play.ToHub();
		string screen = play.Screen();
		Assert.DoesNotContain("TitleMenu/startBtn", screen);
		Assert.Contains("ReadyMenu/readyBtn", screen);
		Assert.Contains("ReadyMenu/shipSelectBoard/list/target/ship100000: Cat Boat", screen);
	}

	[Fact]
	public void NewPlayerStartsFromDataAndProgressLasts ()
	{
		Play play = new Play().ToHub();
		Player player = Database.Instance().player;
		int fish = player.GetFish();
		play.Do("tap ReadyMenu/cheatBtn");
		fish = player.GetFish() - fish;
		Assert.True(fish >= 100);

		// A second Play on the same dataDir reloads the saved data, so the fish count and the
		// bought ship must match.
		new Play(play.dataDir).ToHub();
		Assert.Equal(player.GetFish(), Database.Instance().player.GetFish());
		Assert.Equal(ItemState.Bought, Database.Instance().ships[1].itemState);
	}
}
