/// <summary>
/// The tutorials. Each value indexes TutorialManager.flows and the flags of Database.tutorials
/// (CatSlotMenu takes flows[2] for the slot tutorial; ReadyMenu reads tutorials[1], [2], [3], [5]).
/// </summary>
public enum TutorialStage
{
	Departure = 0,
	UpgradeCat = 1,
	SlotCat = 2,
	UpgradeShip = 3,
	GetGift = 4,
	Item = 5,
	FeedCat = 6,
	SelectNewCat = 7
}
