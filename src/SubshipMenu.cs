/*
 * Lets the player set the current ship's subship to gold, attack or defense. Each button calls
 * SetSubship, which replaces the ship's subships with a one-element array, saves, plays the
 * upgrade sound and redraws the icon.
 */
using UnityEngine;

/// <summary>
/// Chooses the subship that the current ship carries.
/// </summary>
[System.Serializable]
public class SubshipMenu : BasePanel
{
	public CustomButton goldBtn;
	public CustomButton attackBtn;
	public CustomButton defenseBtn;
	public UISubshipIcon subshipIcon;
	
	public override void Start ()
	{
		base.Start();
		
		goldBtn.releaseFunc = SelectGold;
		attackBtn.releaseFunc = SelectAttack;
		defenseBtn.releaseFunc = SelectDefense;
	}
	
	public override void ShowMenu ()
	{
		base.ShowMenu();
		
		// Draws the current ship's subship as soon as the panel opens, before any button is
		// pressed.
		subshipIcon.ShowSubship(Database.Instance().GetCurShip());
	}
	
	public virtual void SelectGold ()
	{
		SetSubship(SubshipType.Gold);
	}
	
	public virtual void SelectAttack ()
	{
		SetSubship(SubshipType.Attack);
	}
	
	public virtual void SelectDefense ()
	{
		SetSubship(SubshipType.Defense);
	}
	
	// The ship has one subship slot.
	public virtual void SetSubship (SubshipType _type)
	{
		Database data = Database.Instance();
		ShipData ship = data.GetCurShip();
		
		ship.subships = new SubshipType[] { _type };
		data.Save();
		
		am.PlaySound(am.upgradeClip);
		subshipIcon.ShowSubship(ship);
	}
}
