/// <summary>
/// The tutorials. Each value indexes TutorialManager.flows and the flags of Database.tutorials
/// (ReadyMenu reads tutorials[1], [2], [3], [5] by number).
/// The options' checkbox shows and sets tutorials[0]: the item tutorial, last of the hub's checks,
/// so its flag stays set until the hub's tutorials are done.
/// </summary>
public enum TutorialStage
{
	Item = 0,
	UpgradeCat = 1,
	SlotCat = 2,
	UpgradeShip = 3,
	GetGift = 4,
	Departure = 5,
	FeedCat = 6,
	SelectNewCat = 7
}
