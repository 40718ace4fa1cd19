using System.Collections;
using UnityEngine;

/// <summary>
/// Covers the screen between two views: it closes, sends the message that changes the view, then
/// opens again. Also flashes the screen for explosions.
/// </summary>
public class CameraFade : MonoBehaviour {
	// 0 shows the view, 1 covers it.
	[HideInInspector]
	public float cover;
	// Brightness of the lightning flash, fading from 1 to 0.
	[HideInInspector]
	public float flash;
	
	static CameraFade instance;
	
	public static CameraFade Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(CameraFade)) as CameraFade;
		return instance;
	}
	
	/// <summary>
	/// Fades to black over time seconds, sends methodName to target, and fades back in as long.
	/// </summary>
	public virtual void FadeTo (GameObject target, string methodName, float time) {
		StartCoroutine(Cover(target, methodName, time));
	}
	
	/// <summary>
	/// The lift doors slide shut over time seconds, methodName is sent to target, and they slide
	/// open again.
	/// </summary>
	public virtual void SlideTo (GameObject target, string methodName, float time) {
		StartCoroutine(Cover(target, methodName, time));
	}
	
	public virtual void Lightening (float time) {
		StartCoroutine(Flash(time));
	}
	
	// Real time is used, so the screen also opens while the game is paused.
	IEnumerator Cover (GameObject target, string methodName, float time) {
		for(float t = 0; t < time; t += Time.unscaledDeltaTime)
		{
			cover = t / time;
			yield return null;
		}
		
		cover = 1;
		
		if(target != null)
			target.SendMessage(methodName);
		
		for(float t = 0; t < time; t += Time.unscaledDeltaTime)
		{
			cover = 1 - t / time;
			yield return null;
		}
		
		cover = 0;
	}
	
	IEnumerator Flash (float time) {
		for(float t = 0; t < time; t += Time.deltaTime)
		{
			flash = 1 - t / time;
			yield return null;
		}
		
		flash = 0;
	}
}
