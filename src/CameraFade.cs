using System.Collections;
using UnityEngine;

/// <summary>
/// Covers the screen between two views: once it has closed, it sends the message that changes the
/// view. Nothing is drawn here, so the explosions' flash (Lightening) shows nothing.
/// </summary>
public class CameraFade : MonoBehaviour {
	static CameraFade instance;
	
	public static CameraFade Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(CameraFade)) as CameraFade;
		return instance;
	}
	
	/// <summary>
	/// Fades to black over time seconds, then sends methodName to target.
	/// </summary>
	public virtual void FadeTo (GameObject target, string methodName, float time) {
		StartCoroutine(Cover(target, methodName, time));
	}
	
	/// <summary>
	/// The lift doors slide shut over time seconds, then methodName is sent to target.
	/// </summary>
	public virtual void SlideTo (GameObject target, string methodName, float time) {
		StartCoroutine(Cover(target, methodName, time));
	}
	
	public virtual void Lightening (float time) {
	}
	
	// Real time is used, so the screen also closes while the game is paused.
	IEnumerator Cover (GameObject target, string methodName, float time) {
		for(float t = 0; t < time; t += Time.unscaledDeltaTime)
			yield return null;
		
		if(target != null)
			target.SendMessage(methodName);
	}
}
