using System;

/// <summary>
/// How a stage runs: its waves come again, harder, until the ship is destroyed; the daily level is
/// one of the stages of GameMode.DailyLevel.
/// </summary>
public enum GameMode
{
	Endless,
	RunEndless,
	DailyLevel
}

/// <summary>
/// The enemies. Each value indexes EnemyManager.enemyPrefabs; BunesShip is the bonus ship.
/// </summary>
public enum EnemyType
{
	Plane,
	Helicopter,
	Airship,
	BunesShip,
	BossShip
}

public enum HurtType
{
	Shell,
	Explosion,
	Freeze,
	Beam,
	Fire,
	Crash
}

/// <summary>
/// The side a blast belongs to: a player's blast hurts enemies, an enemy's blast the player.
/// </summary>
public enum WeaponFlag
{
	Player,
	Enemy
}

/// <summary>
/// What a mission counts in one run: distance, coins or score reached, kills (any, of an enemy
/// type, with a cat), freezes, frozen kills, or kills in a row without an escape.
/// </summary>
public enum EMissionType
{
	Distance,
	Coins,
	Score,
	KillEnemy,
	KillEnemyType,
	KillWithWeapon,
	FreezeEnemy,
	KillFrozenEnemy,
	KillChain
}
