/*
 * Shows the result screen at the end of a daily level. ShowResult is run as a coroutine: it places
 * a scaled copy of the level panel's reward preview on the buy button, shows the player's fish and
 * coins, and waits until the mission board's count finishes. Whatever the player's totals gained
 * during that count is then counted up on screen, fish first and then coins, before the OK and buy
 * buttons slide in. Update refreshes the remains text every frame while the menu is active.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DailyLevelResultMenu : MonoBehaviour
{
private const int DIFF_Y = -400;
	public exSpriteFont tFish;
	public exSpriteFont tCoins;
	
	public CustomButton bOK;
	public CustomButton bBuy;
	
	public MissionBoard missionBoard;
	
    public exSpriteFont tRemains;

	/// <summary>
	/// Totals on screen before the count starts. AddFish and AddCoins animate upward from these
	/// values and add the gain to them when they finish.
	/// </summary>
	int totalFish;
	int totalCoins;

	GameObject rewardPreview;
	
	public GameObject buttons;
	
	public void Start()
	{
		bOK.releaseFunc = GameManager.Instance().SlideToGotobase;
        bBuy.releaseFunc = MenuSystem.Instance().levelPanel.PurchaseReward;
	}
	
	public void Update()
	{
	    tRemains.text = MenuSystem.Instance().levelPanel.GetRemainsText();
	}
	
	public IEnumerator ShowResult()
	{
		ScoreManager sm = ScoreManager.Instance();
		
		InputManager.Instance().ClearBackFunction();
		
		// reset position
		if (rewardPreview != null)
			UnityEngine.Object.Destroy(rewardPreview);
			
		// create reward imaga
		GameObject rewardObj = MenuSystem.Instance().levelPanel.GetRewardPreview();
		if (rewardObj != null)
		{
    		// The preview is parented to the buy button, so it moves with the buttons when they
    		// slide in.
    		rewardPreview = (GameObject)Instantiate(rewardObj);
    		rewardPreview.transform.parent = bBuy.transform;
    		rewardPreview.transform.localPosition = new Vector3(-200, 16, -5);
    		
    		var scaleRate = 1.6f;
    		var pScale = rewardPreview.transform.localScale;
            // x is set to 1.6 and y is then copied from x, so the preview ends up 1.6 by 1.6 while
            // z keeps its own scale.
            pScale.x = scaleRate;
            rewardPreview.transform.localScale = pScale;
            
            pScale = rewardPreview.transform.localScale;
	        pScale.y = pScale.x;
	        rewardPreview.transform.localScale = pScale;
		}
		
		// The buttons stay hidden while the counts run.
		buttons.SetActive(false);
		
		this.gameObject.SetActive(true);
		Database data = Database.Instance();
		
		totalFish = data.player.GetFish();
		totalCoins = data.player.GetCoins();
		
		tCoins.text = data.player.GetCoins().ToString("n0");
		tFish.text = data.player.GetFish().ToString();
		
        missionBoard.UpdateMissionText();
		StartCoroutine(missionBoard.CountResult());
		
		while (!missionBoard.finished)
			yield return null;
		
		sm.Save();
		
		// Each gain is the player's total after the board finished minus the snapshot taken above.
		// For example, 120 fish before and 150 after gives 30.
		int fishAdd = data.player.GetFish() - totalFish;
		int coinsAdd = data.player.GetCoins() - totalCoins;
		
		yield return StartCoroutine(AddFish(fishAdd));
		// Coins start counting only after the fish animation completes. The coin count is not
		// awaited, so the buttons appear while the coins are still counting.
		StartCoroutine(AddCoins(coinsAdd));
		
		buttons.SetActive(true);
		Vector3 oriPos = buttons.transform.position;
		// The buttons start at world y -400 and tween to local y 0 over half a second.
		oriPos.y = DIFF_Y;
		buttons.transform.position = oriPos;
		iTween.MoveTo(buttons, iTween.Hash("y", 0, "islocal", true, "time", 0.5f));
		
		if (Stats.Analytics.ShowAds(Stats.ECBLocation.dailylevel_finish) == true)
			;
		
		// Back is registered again only here, after the counts, and leads to the same base
		// transition as OK.
		InputManager.Instance().AddBackFunction(GameManager.Instance().SlideToGotobase);
		
		yield break;
	}
	
	public IEnumerator AddFish(int _fish)
	{
	    // A zero gain skips the count, its sounds and the scale pop.
	    if (_fish == 0) yield break;
		float lerpValue = 0;
		while (lerpValue < 1.0f)
		{
			lerpValue += TimerController.deltaTime;
			// lerpValue grows by frame time, so the count lasts about one second. For example, 100
			// fish with a gain of 50 shows 125 at lerpValue 0.5. The last step can pass 1, so the
			// exact total is set after the loop.
			int tmpFish = (int)(totalFish + _fish * lerpValue);
			tFish.text = tmpFish.ToString();
		
			AudioManager am = AudioManager.Instance();
			am.PlaySound(am.dong);
			yield return new WaitForEndOfFrame();
		}
		
		totalFish += _fish;
		tFish.text = totalFish.ToString();
		
		AudioManager.Instance().PlaySFX(AudioManager.Instance().rankUp);
		iTween.ScaleFrom(tFish.gameObject, iTween.Hash("x", 2, "y", 2, "time", 0.3f, "easeType", iTween.EaseType.spring));
		yield break;
	}
	
	public IEnumerator AddCoins(int _coins)
	{
	    // Uses the same one-second count-up as AddFish, applied to coins.
	    if (_coins == 0) yield break;
	    
		float lerpValue = 0;
		AudioManager am = AudioManager.Instance();
		while (lerpValue < 1.0f)
		{
			lerpValue += TimerController.deltaTime;
			int tmpCoins = (int)(totalCoins + _coins * lerpValue);
			tCoins.text = tmpCoins.ToString();
		
			am.PlaySound(am.dong);
			yield return new WaitForEndOfFrame();
		}
		
		totalCoins += _coins;
		tCoins.text = totalCoins.ToString();
		
		AudioManager.Instance().PlaySFX(AudioManager.Instance().rankUp);
		iTween.ScaleFrom(tCoins.gameObject, iTween.Hash("x", 2, "y", 2, "time", 0.3f, "easeType", iTween.EaseType.spring));
		yield break;
	}
}
