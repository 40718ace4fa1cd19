/*
 * Labels one ship at offset x on a ShipBoard; the board creates each label and then calls
 * UpdateInfo to write its text from the ShipData.
 */
using UnityEngine;

/// <summary>
/// One ship on a ShipBoard: its name, and whether it is bought or new.
/// </summary>
public class ShipInfo : MonoBehaviour
{
	public ShipData shipData;
	
	/// <summary>
	/// Writes no text; the label stays blank until UpdateInfo runs.
	/// </summary>
	public static ShipInfo Create (Transform parent, ShipData ship, float x)
	{
		GameObject go = new GameObject("ship" + ship.id);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, 0, 0);
		go.AddComponent<exSpriteFont>();
		ShipInfo info = go.AddComponent<ShipInfo>();
		info.shipData = ship;
		return info;
	}
	
	public virtual void UpdateInfo ()
	{
		string text = Language.Get(shipData.name, "Ships");
		// Any state other than Bought is added by its enum name in parentheses.
		if(shipData.itemState != ItemState.Bought)
			text += " (" + shipData.itemState + ")";
		if(shipData.newGet)
			text += " NEW";
		((exSpriteFont)GetComponent(typeof(exSpriteFont))).text = text;
	}
	
	public virtual void ChangedLanguage (LanguageCode _code)
	{
		UpdateInfo();
	}
}
