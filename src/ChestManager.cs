using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chests the run's bosses dropped, one per boss killed, by the boss's type.
/// </summary>
public class ChestManager : MonoBehaviour
{
	static ChestManager instance;
	
	[HideInInspector]
	public List<EnemyType> chests = new List<EnemyType>();
	
	public static ChestManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(ChestManager)) as ChestManager;
		return instance;
	}
	
	public virtual void AddChestByEnemyBoss (EnemyType _boss)
	{
		chests.Add(_boss);
	}
	
	public virtual int GetLength ()
	{
		return chests.Count;
	}
	
	public virtual void Clear ()
	{
		chests.Clear();
	}
}
