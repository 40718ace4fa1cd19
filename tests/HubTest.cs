/*
 * Drives the hub through typed commands and checks it against the screen text and the menu
 * system's fields: menus sliding between each other, queued message boxes, options and tips. Each
 * test builds a fresh scene on a new save folder and enters the hub through the title's start
 * button. The options test then rebuilds the scene on the same folder to see what the save kept.
 * Screen text is one line per visible object path, with a colon and the object's text where it has
 * one.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HubTest
{
	[Fact]
	public void HubSlidesFadesAndGoesBack ()
	{
		Play play = new Play().ToHub();
		MenuSystem ms = MenuSystem.Instance();
		ReadyMenu hub = ms.readyMenu;
		// On a fresh save the cat slot is still locked, so this tap opens a message box instead of
		// sliding to the slot menu.
		play.Do("tap ReadyMenu/simpleCatSlotBtn", "wait 1");
		Assert.Contains("MessageBox/textDescription: Complete 3 more missions to unlock.", play.Screen());
		// Back is pressed with the option menu open over the hub, and the asserts show it closes
		// that menu without leaving any message box up.
		play.Do("tap MessageBox/okBtn", "wait 1", "tap ReadyMenu/optionBtn", "tap OptionMenu/tutorialBtn", "back", "wait 1");
		Assert.DoesNotContain("MessageBox/", play.Screen());
		Assert.DoesNotContain("OptionMenu/", play.Screen());

		// Nothing else starts while the slide runs: neither the back key's fade nor another slide.
		hub.slotMenu.cameraTarget.localPosition = new Vector3(2000, 500, 0);
		play.Do("tap ReadyMenu/simpleCatSlotBtn", "wait 0.1", "back", "tap ReadyMenu/catsBtn", "wait 0.3");
		// Mid-slide, the hub and the slot menu are both active, so both stay drawn until the slide
		// finishes.
		Assert.True(ms.isSliding);
		Assert.True(hub.gameObject.activeSelf && hub.slotMenu.gameObject.activeSelf);
		play.Do("wait 2");
		Assert.False(ms.isSliding);
		// Once the slide ends, the slot menu is current and the hub is kept as lastMenu, which is
		// where the slot menu's back button leads.
		Assert.Equal(hub.slotMenu, ms.curMenu);
		Assert.Equal(hub, ms.lastMenu);
		Assert.False(hub.gameObject.activeSelf);
		Assert.True(hub.slotMenu.navigate.activeSelf);
		// Only x and y are compared, because the copy's z is set to zero.
		Assert.Equal(new Vector3(2000, 500), Camera.main.transform.position with { z = 0 });

		// Sliding back swaps the two fields again, and the camera returns to x 0.
		play.Do("tap CatSlotMenu/backBtn", "wait 2");
		Assert.Equal(hub, ms.curMenu);
		Assert.Equal(hub.slotMenu, ms.lastMenu);
		Assert.Contains("ReadyMenu/readyBtn", play.Screen());
		Assert.Equal(0, Camera.main.transform.position.x);

		// With nothing open above the hub, back leaves it for the title menu and hides every hub
		// object.
		play.Do("back", "wait 1");
		Assert.Equal(ms.titleMenu, ms.curMenu);
		Assert.Contains("TitleMenu/startBtn", play.Screen());
		Assert.DoesNotContain("ReadyMenu/", play.Screen());
	}

	[Fact]
	public void MessagesQueueAndCallBackAfterClosing ()
	{
		Play play = new Play().ToHub();
		MessageManager mm = MessageManager.Instance();
		List<string> calls = new List<string>();
		// The callback records whether the box is still active when it runs, and the first assert
		// below shows the box is already hidden by then.
		mm.AddMessage("Q", "Buy it?", () => calls.Add("yes " + mm.messageBox.gameObject.activeSelf));
		// The new labels apply to the queued question only, because the later question shows the
		// default YES again.
		mm.SetYNDisplay("GET NOW", "I SEE");
		mm.AddOKMessage("Done", "Thanks", () => calls.Add("ok"));
		mm.AddMessage("Q", "Again?", () => calls.Add("yes2"));
		play.Do("wait 0.5");
		string screen = play.Screen();
		Assert.Contains("MessageBox/yesBtn/text: GET NOW", screen);
		Assert.Contains("MessageBox/noBtn/text: I SEE", screen);
		// The OK message waits in the queue until the first box closes.
		Assert.DoesNotContain("Thanks", screen);

		play.Do("tap MessageBox/yesBtn", "wait 0.5");
		Assert.Equal(new[] { "yes False" }, calls);
		Assert.Contains("MessageBox/textDescription: Thanks", play.Screen());
		Assert.DoesNotContain("yesBtn", play.Screen());
		// The back key closes the box as its OK button does, running the OK callback once.
		play.Do("back", "wait 0.5");
		Assert.Equal(new[] { "yes False", "ok" }, calls);
		Assert.Contains("MessageBox/yesBtn/text: YES", play.Screen());
		// The no button runs no callback, so the count stays at two and the queue is left empty.
		play.Do("tap MessageBox/noBtn", "wait 0.5");
		Assert.Equal(2, calls.Count);
		Assert.False(mm.messageBox.gameObject.activeSelf);

		// With three callbacks the box shows a middle button, and that button runs the second
		// callback and closes the box.
		mm.messageBox.ShowMessage("Pick", "One of three", () => calls.Add("a"), () => calls.Add("b"), null);
		Assert.Contains("MessageBox/midBtn", play.Screen());
		play.Do("tap MessageBox/midBtn");
		Assert.Equal("b", calls[2]);
		Assert.DoesNotContain("MessageBox/", play.Screen());
		// An OK callback that opens the next OK message keeps that message's callback.
		mm.messageBox.ShowOkMessage("1", "First", () => mm.messageBox.ShowOkMessage("2", "Second", () => calls.Add("ok2")));
		play.Do("tap MessageBox/okBtn", "wait 0.5", "tap MessageBox/okBtn");
		Assert.Equal("ok2", calls[3]);
	}

	[Fact]
	public void OptionsAreKeptAndTipsWaitForTheirTap ()
	{
		Play play = new Play().ToHub();
		// The tutorial button is tapped twice, so its toggle ends where it started.
		play.Do("tap ReadyMenu/optionBtn", "tap OptionMenu/sfxBtn", "tap OptionMenu/bgmBtn", "tap OptionMenu/tutorialBtn",
			"tap OptionMenu/tutorialBtn", "tap OptionMenu/languageBtn");
		Assert.Equal(0, AudioManager.Instance().bgm.volume);
		Assert.Contains("OptionMenu/textLanguage: ZH", play.Screen());
		Assert.Contains("ReadyMenu/mapPreview/tName: 阳光港湾", play.Screen());
		// Switching language renames the map preview and the ship names in the same step.
		Assert.Contains("ship100000: 猫咪小船\n", play.Screen());

		// The statics are set to 1 before the rebuild, so the zero volumes that follow must come
		// from the save.
		AudioManager.fxVol = AudioManager.bgmVol = 1;
		play = new Play(play.dataDir).ToHub();
		// The sfx button mutes the effect, menu and voice volumes together, and the bgm button
		// mutes only bgm.
		Assert.Equal(new float[] { 0, 0, 0, 0 }, new[] { AudioManager.fxVol, AudioManager.menuVol, AudioManager.voiceVol, AudioManager.bgmVol });
		Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0 }, Database.Instance().tutorials);
		play.Do("tap ReadyMenu/optionBtn");
		Assert.Contains("OptionMenu/sfxBtn/cross", play.Screen());
		Assert.Contains("OptionMenu/chineseIcon", play.Screen());
		play.Do("tap OptionMenu/sfxBtn", "tap OptionMenu/bgmBtn", "tap OptionMenu/languageBtn", "tap OptionMenu/backBtn");
		// Turning sound back on restores voice to 0.8, not 1.
		Assert.Equal(new[] { 1, 1, 0.8f, 1 }, new[] { AudioManager.fxVol, AudioManager.menuVol, AudioManager.voiceVol, AudioManager.bgmVol });
		Assert.Contains("ReadyMenu/mapPreview/tName: Sunny Harbor", play.Screen());

		MenuSystem ms = MenuSystem.Instance();
		Tips tips = ms.shopPanel.tipMenu;
		tips.ShowMenu("Connect error.");
		// Neither the tap at show time nor the one half a second later closes the tip.
		play.Do("tap Tips/text", "wait 0.5", "tap Tips/text");
		Assert.Contains("Tips/text: Connect error.", play.Screen());
		play.Do("wait 0.5", "tap Tips/text");
		Assert.False(tips.gameObject.activeSelf);
		// Every panel took its back function with it: the back key leaves the hub.
		play.Do("back", "wait 1");
		Assert.Equal(ms.titleMenu, ms.curMenu);
	}
}
