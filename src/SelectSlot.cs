using System;
using UnityEngine;

/// <summary>
/// One owned cat in a bar of cats (the select bar, the cat upgrade bar): its name and level; a tap
/// hands the cat to selectFunc.
/// </summary>
public class SelectSlot : MonoBehaviour
{
	public WeaponType weapon;
	public Action<WeaponType> selectFunc;
	
	public static SelectSlot Create (Transform parent, WeaponType weapon, int index, Action<WeaponType> func)
	{
		GameObject go = new GameObject("cat" + index);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(index * 120, 0, 0);
		go.AddComponent<exSpriteFont>();
		SelectSlot slot = go.AddComponent<SelectSlot>();
		slot.weapon = weapon;
		slot.selectFunc = func;
		slot.UpdateText();
		return slot;
	}
	
	// Levels change while the bar is open (cat upgrade), so the text follows each frame.
	public virtual void Update ()
	{
		UpdateText();
	}
	
	public virtual void UpdateText ()
	{
		Weapon w = WeaponManager.Instance().weapons[(int)weapon];
		((exSpriteFont)GetComponent(typeof(exSpriteFont))).text = Language.Get(w.name + "_Name", "Cats") + " LV " + w.GetLevel();
	}
	
	public virtual void OnMouseUpAsButton ()
	{
		selectFunc(weapon);
	}
}
