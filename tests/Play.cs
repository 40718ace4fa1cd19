using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the scene as the start does, with a fresh save folder, and plays it by typed commands.
/// </summary>
public class Play
{
	public string dataDir;

	public Play (string dir = null)
	{
		dataDir = dir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		UnityEngine.Random.InitState(1);
		Program.BuildScene();
	}

	public string Do (params string[] commands)
	{
		string output = "";
		foreach (string c in commands)
			output += Host.Command(c);
		return output;
	}

	public string Screen ()
	{
		return Host.ScreenText();
	}

	/// The title's start button, then the hub after its fade.
	public Play ToHub ()
	{
		Do("tap TitleMenu/startBtn", "wait 1");
		return this;
	}

	/// The stage's button on the map panel, which sets the stage the ready panel plays.
	public Play ToStage (int stage)
	{
		MenuSystem.Instance().readyMenu.mapPanel.ShowMenu();
		Do("tap MapPanel/stage" + stage, "wait 1");
		return this;
	}
}
