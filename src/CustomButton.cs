using System;
using UnityEngine;

/// <summary>
/// A touch button: a finger down on it taps it, a finger lifted over it releases it and runs
/// releaseFunc.
/// </summary>
[Serializable]
public class CustomButton : MonoBehaviour {
	public Action releaseFunc;
	
	// 1 while a finger holds the button down, 0 otherwise.
	[HideInInspector]
	public int stage;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		// A finger lifted away from the button ends the press without a release.
		if(stage == 1 && !Input.GetMouseButton(0))
			stage = 0;
	}
	
	public virtual void OnMouseDown () {
		if(!enabled)
			return;
		
		Tap();
	}
	
	public virtual void OnMouseUp () {
		stage = 0;
	}
	
	public virtual void OnMouseUpAsButton () {
		if(!enabled)
			return;
		
		ReleaseTap();
	}
	
	public virtual void Tap () {
		stage = 1;
	}
	
	public virtual void ReleaseTap () {
		if(releaseFunc != null)
			releaseFunc();
	}

}
