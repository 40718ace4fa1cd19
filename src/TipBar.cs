using UnityEngine;

/// <summary>
/// A bar with one line of tip text and one of its icons.
/// </summary>
public class TipBar : MonoBehaviour
{
	public exSpriteFont text;
	public GameObject[] icons;
	
	/// <summary>
	/// Shows _text with icon i (the other icons hidden).
	/// </summary>
	public virtual void Show (string _text, int i)
	{
		gameObject.SetActive(true);
		text.text = _text;
		
		if(icons != null)
		{
			for(int n = 0; n < icons.Length; n++)
				if(icons[n] != null)
					icons[n].SetActive(n == i);
		}
	}
	
	public virtual void Hide ()
	{
		gameObject.SetActive(false);
	}
}
