using UnityEngine;

/// <summary>
/// One place of the cat team bar: its cat's name, or "+" while empty. A tap asks the bar to fill it.
/// </summary>
public class TeamSlot : MonoBehaviour
{
	public WeaponType weapon = WeaponType.None;
	[HideInInspector] public CatTeamBar bar;
	[HideInInspector] public int index;
	
	public static TeamSlot Create (CatTeamBar bar, int index)
	{
		GameObject go = new GameObject("slot" + index);
		go.transform.parent = bar.transform;
		go.transform.localPosition = new Vector3(index * 150, 0, 0);
		go.AddComponent<exSpriteFont>();
		TeamSlot slot = go.AddComponent<TeamSlot>();
		slot.bar = bar;
		slot.index = index;
		return slot;
	}
	
	public virtual void SetWeapon (WeaponType _weapon)
	{
		weapon = _weapon;
		exSpriteFont text = (exSpriteFont)GetComponent(typeof(exSpriteFont));
		if(weapon == WeaponType.None)
			text.text = "+";
		else
		{
			Weapon w = WeaponManager.Instance().weapons[(int)weapon];
			text.text = Language.Get(w.name + "_Name", "Cats") + " LV " + w.GetLevel();
		}
	}
	
	public virtual void OnMouseUpAsButton ()
	{
		bar.TapSlot(index);
	}
}
