using UnityEngine;

/// <summary>
/// The bag, opened from the hub: its board shows the player's items, none selected at first.
/// Closing it refreshes the hub's bag flags.
/// </summary>
public class BagPanel : BasePanel
{
	public BagBoard board;
	
	public override void ShowMenu ()
	{
		base.ShowMenu();
		
		BagBoardManager manager = board.bagBoardManager;
		manager.board = board;
		manager.selectedSlotIndex = -1;
		manager.ResetUI();
	}
	
	public override void HideMenu ()
	{
		base.HideMenu();
		MenuSystem.Instance().readyMenu.UpdateBagBtn();
	}
}
