using System.Collections;
using UnityEngine;

/// <summary>
/// The main camera: moves between menus, shakes, and puts fades behind panels.
/// </summary>
public class CameraController : MonoBehaviour {
	
	static CameraController instance;
	
	public static CameraController Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(CameraController)) as CameraController;
		return instance;
	}
	
	/// <summary>
	/// Darkens the screen at depth z, in front of what lies further away; the caller hides the
	/// fade it gets.
	/// </summary>
	public virtual BGFade ShowFade (float z) {
		GameObject fade = new GameObject("BGFade");
		fade.transform.parent = transform;
		fade.transform.position = new Vector3(transform.position.x, transform.position.y, z);
		
		return fade.AddComponent(typeof(BGFade)) as BGFade;
	}
	
	public virtual void MoveToMenu (Menu menu) {
		GameMenu target = MenuSystem.Instance().titleMenu;
		
		if(target != null && target.cameraTarget != null)
			transform.position = new Vector3(target.cameraTarget.position.x, target.cameraTarget.position.y, transform.position.z);
	}
	
	public virtual void ShakeCamera (float intensity, float time) {
		StartCoroutine(Shake(intensity, time));
	}
	
	/// <summary>
	/// Only the shake's own offset is taken back each frame, so the camera may move meanwhile.
	/// </summary>
	IEnumerator Shake (float intensity, float time) {
		Vector3 offset = Vector3.zero;
		
		for(float t = 0; t < time; t += Time.deltaTime)
		{
			transform.position -= offset;
			offset = new Vector3(Random.Range(-intensity, intensity), Random.Range(-intensity, intensity), 0);
			transform.position += offset;
			
			yield return null;
		}
		
		transform.position -= offset;
	}
}
