using UnityEngine;

/// <summary>
/// Runs the tutorials one at a time: a check starts its tutorial when its flag in
/// Database.tutorials is still set (non-zero) and none runs; the menus tell the running flow when
/// they are shown. Holds the hand and the instruction text the flows show.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	// One flow a TutorialStage, indexed by the stage.
	public TutorialFlow[] flows;
	
	[HideInInspector]
	public TutorialFlow curTutorial;
	
	public GameObject hand;
	public exSpriteFont instruction;
	
	// Pieces of the older base screen's ship tip (TutorialBasementTip).
	public ShipBoard shipBoard;
	public CustomButton tapBtn;
	public Transform shipUpgradeBtn;
	public TipBar tipBar;
	
	static TutorialManager instance;
	
	public static TutorialManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
		return instance;
	}
	
	public virtual void Awake ()
	{
		hand.SetActive(false);
		instruction.text = string.Empty;
		instruction.gameObject.SetActive(false);
	}
	
	public virtual bool InTutorial ()
	{
		return curTutorial != null;
	}
	
	public virtual bool InTutorial (TutorialStage _stage)
	{
		return curTutorial != null && curTutorial == GetFlow(_stage);
	}
	
	public virtual TutorialFlow GetFlow (TutorialStage _stage)
	{
		int index = (int)_stage;
		
		if(flows == null || index >= flows.Length)
			return null;
		
		return flows[index];
	}
	
	public virtual bool IsPending (TutorialStage _stage)
	{
		int[] tutorials = Database.Instance().tutorials;
		
		return (int)_stage < tutorials.Length && tutorials[(int)_stage] != 0;
	}
	
	/// <summary>
	/// Starts the tutorial of _stage if it is pending and no tutorial runs; returns whether it
	/// started.
	/// </summary>
	public virtual bool StartTutorial (TutorialStage _stage)
	{
		TutorialFlow flow = GetFlow(_stage);
		
		if(curTutorial != null || flow == null || !IsPending(_stage))
			return false;
		
		curTutorial = flow;
		flow.StartTutorial();
		return true;
	}
	
	public virtual bool CheckTutorialGift ()
	{
		// The gift tutorial leads to the free pack 0; once that is claimed there is nothing to
		// show, and the tutorial counts as done.
		if(IsPending(TutorialStage.GetGift) && (Database.Instance().player.presentInfo & 1) == 1 && GetFlow(TutorialStage.GetGift) != null)
		{
			GetFlow(TutorialStage.GetGift).SaveFinish();
			return false;
		}
		
		return StartTutorial(TutorialStage.GetGift);
	}
	
	public virtual bool CheckTutorialDeparture ()
	{
		return StartTutorial(TutorialStage.Departure);
	}
	
	public virtual bool CheckTutorialUpgradeCat ()
	{
		return StartTutorial(TutorialStage.UpgradeCat);
	}
	
	public virtual bool CheckTutorialFeedCat ()
	{
		return StartTutorial(TutorialStage.FeedCat);
	}
	
	public virtual bool CheckTutorialUpgradeShip ()
	{
		return StartTutorial(TutorialStage.UpgradeShip);
	}
	
	public virtual bool CheckTutorialSlotCat ()
	{
		return StartTutorial(TutorialStage.SlotCat);
	}
	
	public virtual bool CheckTutorialItem ()
	{
		return StartTutorial(TutorialStage.Item);
	}
	
	/// <summary>
	/// Starts the new cat tutorial only when a bought cat is still marked new.
	/// </summary>
	public virtual bool CheckTutorialSelectNewCat ()
	{
		WeaponManager wm = WeaponManager.Instance();
		
		for(int i = 0; i < wm.weapons.Length; i++)
		{
			if(wm.weapons[i].itemState == ItemState.Bought && wm.weapons[i].newGet == 1)
				return StartTutorial(TutorialStage.SelectNewCat);
		}
		
		return false;
	}
	
	/// <summary>
	/// True when every tutorial is done (or the option turned them off).
	/// </summary>
	public virtual bool FinishAllTutorials ()
	{
		int[] tutorials = Database.Instance().tutorials;
		
		for(int i = 0; i < tutorials.Length; i++)
		{
			if(tutorials[i] != 0)
				return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// A menu has been shown: the running flow points at what to tap there.
	/// </summary>
	public virtual void ShowMenu ()
	{
		if(curTutorial != null)
			curTutorial.ShowMenu();
	}
	
	/// <summary>
	/// The tap on the ship after the base screen's tip: the tap layer that TutorialBasementTip
	/// showed goes, the ship list scrolls again, the tip bar goes and the tap goes on to the ship
	/// upgrade button.
	/// </summary>
	public virtual void TapShip ()
	{
		tapBtn.transform.parent.gameObject.SetActive(false);
		shipBoard.list.enabled = true;
		tipBar.Hide();
		
		CustomButton upgradeBtn = shipUpgradeBtn.GetComponent(typeof(CustomButton)) as CustomButton;
		if(upgradeBtn != null && upgradeBtn.releaseFunc != null)
			upgradeBtn.releaseFunc();
	}
}
