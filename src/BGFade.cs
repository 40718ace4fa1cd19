using UnityEngine;

/// <summary>
/// The dark layer shown behind a panel; CameraController.ShowFade creates one, Hide removes it.
/// </summary>
public class BGFade : MonoBehaviour {
	
	public virtual void Hide () {
		Destroy(gameObject);
	}
}
