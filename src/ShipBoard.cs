using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ships of Database.ships side by side on list.target, spacing apart. The player drags them
/// with list (ScrollList); once let go the board settles on the nearest ship, which becomes the
/// player's current ship.
/// </summary>
public class ShipBoard : MonoBehaviour
{
	public ScrollList list;
	public float spacing = 400;
	
	protected List<ShipInfo> ships = new List<ShipInfo>();
	protected int curIndex = -1;
	
	public virtual void RefreshShips ()
	{
		Database data = Database.Instance();
		bool first = ships.Count == 0;
		
		while(ships.Count < data.ships.Length)
			ships.Add(ShipInfo.Create(list.target, data.ships[ships.Count], ships.Count * spacing));
		
		foreach(ShipInfo info in ships)
			info.UpdateInfo();
		
		list.SetLimit(-(ships.Count - 1) * spacing, 0);
		
		if(first)
			MoveToCurShip();
	}
	
	// Puts the player's current ship in the centre.
	public virtual void MoveToCurShip ()
	{
		Database data = Database.Instance();
		
		curIndex = 0;
		for(int i = 0; i < data.ships.Length; i++)
			if(data.ships[i].id == data.player.curShip)
				curIndex = i;
		
		Vector3 pos = list.target.localPosition;
		list.target.localPosition = new Vector3(-curIndex * spacing, pos.y, pos.z);
	}
	
	public virtual int GetIndex ()
	{
		int index = Mathf.RoundToInt(-list.target.localPosition.x / spacing);
		return Mathf.Clamp(index, 0, Database.Instance().ships.Length - 1);
	}
	
	public virtual ShipData GetCurShip ()
	{
		return Database.Instance().ships[GetIndex()];
	}
	
	// Called when a ship has been bought: the board redraws it and it is the current ship.
	public virtual void SelectShip ()
	{
		RefreshShips();
		ChangeShip(GetIndex());
	}
	
	public virtual void Update ()
	{
		if(ships.Count == 0)
			RefreshShips();
		
		if(list.btn.stage == 1)
			return;
		
		int index = GetIndex();
		Vector3 pos = list.target.localPosition;
		list.target.localPosition = new Vector3(Mathf.Lerp(pos.x, -index * spacing, 0.3f), pos.y, pos.z);
		
		if(index != curIndex)
		{
			curIndex = index;
			ChangeShip(index);
		}
	}
	
	public virtual void ChangeShip (int index)
	{
		Database data = Database.Instance();
		data.player.curShip = data.ships[index].id;
		data.ships[index].newGet = false;
		ships[index].UpdateInfo();
		data.Save();
	}
}
