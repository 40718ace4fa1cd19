using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The phone's back key: it runs the back function added last, so each menu or panel that opens
/// adds how to leave it and removes that again when it closes.
/// </summary>
public class InputManager : MonoBehaviour {
	// The cat slots of the ship in play.
	public EquipSlot[] equipSlots = new EquipSlot[0];
	
	List<Action> backFunctions = new List<Action>();
	
	static InputManager instance;
	
	public static InputManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(InputManager)) as InputManager;
		return instance;
	}
	
	public virtual void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && backFunctions.Count > 0)
			backFunctions[backFunctions.Count - 1]();
	}
	
	/// <summary>
	/// A function added again moves to the top instead of being held twice.
	/// </summary>
	public virtual void AddBackFunction (Action func) {
		backFunctions.Remove(func);
		backFunctions.Add(func);
	}
	
	public virtual void RemoveBackFunction (Action func) {
		backFunctions.Remove(func);
	}
	
	public virtual void ClearBackFunction () {
		backFunctions.Clear();
	}
}
