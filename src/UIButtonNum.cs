using UnityEngine;

/// <summary>
/// The badge on a button: a count, hidden at zero, or a short word.
/// </summary>
public class UIButtonNum : MonoBehaviour {
	public exSpriteFont text;
	
	public virtual void ShowWithNum (int num) {
		if(num <= 0)
		{
			gameObject.SetActive(false);
			return;
		}
		
		ShowWithText(num.ToString());
	}
	
	public virtual void ShowWithText (string _text) {
		gameObject.SetActive(true);
		text.text = _text;
	}
}
