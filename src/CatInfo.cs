using UnityEngine;

/// <summary>
/// One cat of the cats menu: its name, level and "NEW" once owned, "?" before.
/// </summary>
public class CatInfo : MonoBehaviour
{
	public WeaponType weapon;
	
	public static CatInfo Create (Transform parent, WeaponType weapon, float x)
	{
		GameObject go = new GameObject("cat" + (int)weapon);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, 0, 0);
		go.AddComponent<exSpriteFont>();
		CatInfo info = go.AddComponent<CatInfo>();
		info.weapon = weapon;
		return info;
	}
	
	public virtual bool HasBought ()
	{
		return WeaponManager.Instance().weapons[(int)weapon].itemState == ItemState.Bought;
	}
	
	// The upgrade panel shows only for an owned cat.
	public virtual void ShowUpgrade ()
	{
		CatUpgradePanel panel = MenuSystem.Instance().catsMenu.upgradePanel;
		if(HasBought())
			panel.ShowMenu(weapon);
		else if(panel.gameObject.activeSelf)
			panel.HideMenu();
	}
	
	// Levels change while the menu is open (cat upgrade), so the text follows each frame.
	public virtual void Update ()
	{
		UpdateInfo();
	}
	
	public virtual void UpdateInfo ()
	{
		Weapon w = WeaponManager.Instance().weapons[(int)weapon];
		exSpriteFont text = (exSpriteFont)GetComponent(typeof(exSpriteFont));
		if(HasBought())
			text.text = Language.Get(w.name + "_Name", "Cats") + " LV " + w.GetLevel() + (w.newGet == 1 ? " NEW" : "");
		else
			text.text = "?";
	}
}
