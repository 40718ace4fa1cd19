using System;
using UnityEngine;

/// <summary>
/// Base of the ship's skills, opened by the skill button (openFunc). A skill fires when charged
/// (the charge takes interval seconds) or by using one itemName from the bag; rebornFunc brings it
/// back for a new run. The energy points show the charge.
/// </summary>
public class ShipSkill : MonoBehaviour
{
	[HideInInspector] public Action openFunc;
	[HideInInspector] public Action rebornFunc;
	[HideInInspector] public string itemName;
	[HideInInspector] public float charge;
	
	public float interval = 20;
	public EnergyPoint[] energyPoints = new EnergyPoint[0];
	
	public virtual void Awake ()
	{
		openFunc = Open;
		rebornFunc = Reborn;
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		if (charge < interval)
			charge += TimerController.deltaTime;
		
		int shown = interval > 0 ? (int)(energyPoints.Length * Mathf.Clamp01(charge / interval)) : energyPoints.Length;
		for (int i = 0; i < energyPoints.Length; i++)
		{
			if (i < shown)
				energyPoints[i].Show();
			else
				energyPoints[i].Hide();
		}
	}
	
	public virtual void Open ()
	{
	}
	
	/// <summary>
	/// True when the skill may fire now: the full charge is spent, else one item from the bag.
	/// </summary>
	public virtual bool Fire ()
	{
		if (charge >= interval)
		{
			charge = 0;
			return true;
		}
		
		ItemData data = string.IsNullOrEmpty(itemName) ? null : Database.Instance().GetItemData(itemName);
		if (data != null && ItemManager.Instance().GetItemNumInBag(data.item) > 0)
		{
			ItemManager.Instance().DeleteMultiItemsFromBag(data.item, 1);
			return true;
		}
		return false;
	}
	
	public virtual void Close ()
	{
	}
	
	public virtual void Finish ()
	{
		Close();
	}
	
	public virtual void LevelUp (int _level)
	{
	}
	
	public virtual void Reborn ()
	{
		charge = 0;
	}
}
