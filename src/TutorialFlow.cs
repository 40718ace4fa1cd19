using System;
using UnityEngine;

/// <summary>
/// One tutorial: points the tutorial hand at what to tap next and shows its instruction. The flows
/// with a file of their own (TutorialDeparture, TutorialSlotCat, TutorialSelectNewCat) step through
/// their stages themselves; a plain TutorialFlow walks along its targets, pointing at the last one
/// on screen (the hub's button, then the one in the menu it opens).
/// Stepping past the last stage, or tapping the pointed button at the last stage, ends the flow
/// and records it as done.
/// </summary>
[Serializable]
public class TutorialFlow : MonoBehaviour
{
	[HideInInspector]
	public int stage;
	
	public MenuSystem ui;
	
	// Plain flows: the buttons to tap, in order, and the hand's offset. Their last stage is the
	// last target.
	public GameObject[] targets;
	public Vector3 offset = new Vector3(-100, 100, 0);
	
	// The last stage of a flow with its own file (stages 0, 1, 2).
	public int lastStage = 2;
	
	GameObject target;
	Vector3 targetOffset;
	CustomButton targetBtn;
	Action targetTap;
	
	public virtual void Awake ()
	{
		if(ui == null)
			ui = MenuSystem.Instance();
	}
	
	public virtual bool IsPlain ()
	{
		return targets != null && targets.Length > 0;
	}
	
	public virtual int GetLastStage ()
	{
		if(IsPlain())
			return targets.Length - 1;
		
		return lastStage;
	}
	
	public virtual void StartTutorial ()
	{
		stage = 0;
		ShowMenu();
	}
	
	/// <summary>
	/// Called when a menu is shown while this flow runs.
	/// </summary>
	public virtual void ShowMenu ()
	{
		if(IsPlain())
			PointAtTargets();
	}
	
	public virtual void NextStage ()
	{
		stage++;
		
		if(stage > GetLastStage())
		{
			SaveFinish();
			FinishTutorial();
		}
	}
	
	/// <summary>
	/// Ends the flow: the hand and the text go away and no tutorial runs.
	/// </summary>
	public virtual void FinishTutorial ()
	{
		SetTarget(null);
		SetInstruction(string.Empty);
		stage = 0;
		
		TutorialManager tm = TutorialManager.Instance();
		if(tm.curTutorial == this)
			tm.curTutorial = null;
	}
	
	/// <summary>
	/// Records the flow as done (its flag in Database.tutorials), so it never starts again.
	/// </summary>
	public virtual void SaveFinish ()
	{
		Database data = Database.Instance();
		int index = Array.IndexOf(TutorialManager.Instance().flows, this);
		
		if(index >= 0 && index < data.tutorials.Length)
		{
			data.tutorials[index] = 0;
			data.SaveTutorial();
		}
	}
	
	public virtual void SetTarget (GameObject _target)
	{
		SetTarget(_target, Vector3.zero);
	}
	
	/// <summary>
	/// Points the hand at _target (null: no hand), _offset away from it.
	/// </summary>
	public virtual void SetTarget (GameObject _target, Vector3 _offset)
	{
		if(targetBtn != null)
			targetBtn.releaseFunc -= targetTap;
		
		if(_target != null && _target != target)
			Debug.Log("Tutorial points at " + PathOf(_target.transform));
		
		target = _target;
		targetOffset = _offset;
		targetBtn = null;
		
		if(target != null)
		{
			// Listens for a tap on the pointed button, after the button's own function.
			CustomButton btn = target.GetComponent(typeof(CustomButton)) as CustomButton;
			if(btn != null)
			{
				targetBtn = btn;
				targetTap = delegate() { TapTarget(btn); };
				btn.releaseFunc += targetTap;
			}
		}
		
		UpdateHand();
	}
	
	public virtual void SetInstruction (string text)
	{
		TutorialManager.Instance().instruction.text = text;
		UpdateHand();
	}
	
	public virtual void TapTarget (CustomButton btn)
	{
		// A button the hand has left during the tap (the flow moved on) counts for nothing.
		if(TutorialManager.Instance().curTutorial == this && btn == targetBtn && stage == GetLastStage())
			NextStage();
	}
	
	public virtual void Update ()
	{
		if(TutorialManager.Instance().curTutorial != this)
			return;
		
		if(IsPlain())
			PointAtTargets();
		
		// A menu may bind its button's function anew (in its Start, say): the tap listener goes
		// back on after it.
		if(targetBtn != null)
		{
			targetBtn.releaseFunc -= targetTap;
			targetBtn.releaseFunc += targetTap;
		}
		
		UpdateHand();
	}
	
	// The hand follows its target and shows, with the text, only while the target is on screen.
	void UpdateHand ()
	{
		TutorialManager tm = TutorialManager.Instance();
		bool shown = target != null && target.activeInHierarchy;
		
		tm.hand.SetActive(shown);
		if(shown)
			tm.hand.transform.position = target.transform.position + targetOffset;
		
		tm.instruction.gameObject.SetActive(shown && tm.instruction.text != string.Empty);
	}
	
	void PointAtTargets ()
	{
		for(int i = targets.Length - 1; i >= 0; i--)
		{
			if(targets[i] != null && targets[i].activeInHierarchy)
			{
				if(targets[i] != target)
				{
					stage = i;
					SetTarget(targets[i], offset);
					SetInstruction(string.Empty);
				}
				return;
			}
		}
	}
	
	static string PathOf (Transform t)
	{
		if(t.parent == null)
			return t.name;
		
		return PathOf(t.parent) + "/" + t.name;
	}
	
	public virtual void SelectCatTeam ()
	{
	}
	
	public virtual void SelectCat ()
	{
	}
	
	public virtual void SelectWeakCat ()
	{
	}
	
	/// <summary>
	/// The select slot of a newly won cat; -1 when none.
	/// </summary>
	public virtual int GetNewCatSelectSlotIndex ()
	{
		return -1;
	}
}
