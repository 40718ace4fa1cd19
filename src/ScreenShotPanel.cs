using UnityEngine;

/// <summary>
/// A snapshot of the run taken when the result shows (distance and coins), to share.
/// </summary>
[System.Serializable]
public class ScreenShotPanel : BasePanel
{
	public exSpriteFont textDistance;
	public exSpriteFont textCoins;
	public CustomButton shareBtn;
	
	public override void Start ()
	{
		base.Start();
		
		shareBtn.releaseFunc = Share;
	}
	
	public virtual void UpdateScreenShot ()
	{
		ScoreManager sm = ScoreManager.Instance();
		textDistance.text = string.Format("{0:n0} km", (int)sm.GetDistance());
		textCoins.text = sm.GetTotalCoins().ToString("n0");
	}
	
	public virtual void Share ()
	{
		HideMenu();
		MenuSystem.Instance().sharePanel.ShowMenu();
	}
}
