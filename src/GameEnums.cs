using UnityEngine;

public enum ItemState
{
	Locked,
	OnSale,
	Bought
}

public enum ItemType
{
	Skill,
	Food,
	Fossil,
	Blueprint
}

/// <summary>
/// The cats. Each value indexes WeaponManager.weapons, so the order must match the Cats data.
/// </summary>
public enum WeaponType
{
	None = -1,
	Funnel,
	MachineGun,
	BarrageLauncher,
	Cannon,
	RepairRobot,
	BeamGun,
	FrozenGun,
	LaserGun,
	FireGun,
	Dragonball,
	MissileLauncher,
	Shotgun,
	ThunderGun,
	Boomerang,
	RichCat
}

public enum SubshipType
{
	None,
	Gold,
	Attack,
	Defense
}

public enum Menu
{
	Title
}
