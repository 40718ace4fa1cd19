using UnityEngine;

/// <summary>
/// The count down before play goes on after a pause: time stays stopped while it counts 3, 2, 1
/// in real time, then runs again.
/// </summary>
public class CountDownMenu : MonoBehaviour
{
	public exSpriteFont text;
	public float count = 3;
	
	float toggle;
	
	public virtual void ShowMenu ()
	{
		gameObject.SetActive(true);
		toggle = count;
		Time.timeScale = 0;
		text.text = Mathf.CeilToInt(toggle).ToString();
	}
	
	public virtual void HideMenu ()
	{
		toggle = 0;
		gameObject.SetActive(false);
	}
	
	public virtual void Update ()
	{
		if (toggle <= 0)
			return;
		
		toggle -= Time.unscaledDeltaTime;
		if (toggle <= 0)
		{
			HideMenu();
			Time.timeScale = 1;
			return;
		}
		text.text = Mathf.CeilToInt(toggle).ToString();
	}
}
