/*
 * ShowNotification sets and shows the text and starts timeLeft at showTime; Update counts it down
 * and hides the text once it reaches zero.
 */
using UnityEngine;

/// <summary>
/// A banner that shows a short notice for a few seconds.
/// </summary>
public class ObjectiveCompleteNotification : MonoBehaviour {
	public exSpriteFont text;
	public float showTime = 2;
	
	float timeLeft;
	
	static ObjectiveCompleteNotification instance;
	
	public static ObjectiveCompleteNotification Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(ObjectiveCompleteNotification)) as ObjectiveCompleteNotification;
		return instance;
	}
	
	public virtual void Awake () {
		text.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// A new notice while one is showing replaces its text and restarts the full showTime.
	/// </summary>
	public virtual void ShowNotification (string _text) {
		text.text = _text;
		text.gameObject.SetActive(true);
		timeLeft = showTime;
	}
	
	public virtual void Update () {
		if(timeLeft > 0)
		{
			// Unscaled time, so the countdown still runs when timeScale is 0.
			timeLeft -= Time.unscaledDeltaTime;
			
			if(timeLeft <= 0)
				text.gameObject.SetActive(false);
		}
	}
}
