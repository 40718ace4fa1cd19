/*
 * Writes the localized names of a ship's subships, except None, space-separated into textSubship.
 */
using UnityEngine;

/// <summary>
/// Names the subships a ship carries.
/// </summary>
public class UISubshipIcon : MonoBehaviour
{
	public exSpriteFont textSubship;
	
	public virtual void ShowSubship (ShipData _ship)
	{
		string text = string.Empty;
		
		if (_ship.subships != null)
		{
			for (int i = 0; i < _ship.subships.Length; i ++)
			{
				if (_ship.subships[i] != SubshipType.None)
					text += Language.Get(_ship.subships[i].ToString(), "Ships") + " ";
			}
		}
		
		// Trim drops the space after the last name.
		textSubship.text = text.Trim();
	}
}
