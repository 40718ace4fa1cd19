using System;
using UnityEngine;

/// <summary>
/// The hub's ship board: changedFunc hears the index of each ship that becomes current.
/// </summary>
public class ShipSelectBoard : ShipBoard
{
	public Action<int> changedFunc;
	
	public virtual void Show ()
	{
		gameObject.SetActive(true);
		RefreshShips();
		MoveToCurShip();
		
		if(changedFunc != null)
			changedFunc(curIndex);
	}
	
	public override void ChangeShip (int index)
	{
		base.ChangeShip(index);
		
		if(changedFunc != null)
			changedFunc(index);
	}
}
