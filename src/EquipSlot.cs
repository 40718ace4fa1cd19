using UnityEngine;

/// <summary>
/// A post on the ship where one cat of the team stands (InputManager.equipSlots lists them).
/// </summary>
public class EquipSlot : MonoBehaviour
{
	[HideInInspector]
	public CatController cat;
	
	/// <summary>
	/// Puts a cat made from _prefab at this post, at _level.
	/// </summary>
	public virtual CatController SetCat (GameObject _prefab, int _level)
	{
		Clear();
		
		GameObject go = (GameObject)Instantiate(_prefab);
		go.name = _prefab.name;
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		
		cat = go.GetComponent(typeof(CatController)) as CatController;
		cat.SetLevel(_level);
		return cat;
	}
	
	public virtual void Clear ()
	{
		if (cat != null)
			Destroy(cat.gameObject);
		cat = null;
	}
}
