using System;
using UnityEngine;

/// <summary>
/// A list dragged sideways with the finger: the target follows the finger within the list's
/// size, and releaseFunc runs when the finger lets go.
/// </summary>
[Serializable]
public class ScrollingList : MonoBehaviour {
	public Transform target;
	public Action releaseFunc;
	
	// How far the target may move left of its start, in world units.
	[HideInInspector]
	public float size;
	[HideInInspector]
	public bool scrolling;
	
	Vector3 lastPos;
	
	public virtual void Reset () {
	}
	
	public virtual void Start () {
		if(releaseFunc == null)
			releaseFunc = EndScrolling;
	}
	
	public virtual void UpdateSize (float _size) {
		size = _size;
	}
	
	public virtual void OnMouseDown () {
		if(!enabled)
			return;
		
		// The finger takes the list over from any easing still running.
		iTween.Stop(target.gameObject);
		scrolling = true;
		lastPos = PointerPosition();
	}
	
	public virtual void Update () {
		if(!scrolling)
			return;
		
		Vector3 pos = PointerPosition();
		float x = Mathf.Clamp(target.localPosition.x + pos.x - lastPos.x, -size, 0);
		target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z);
		lastPos = pos;
	}
	
	public virtual void OnMouseUp () {
		if(!scrolling)
			return;
		
		scrolling = false;
		
		if(releaseFunc != null)
			releaseFunc();
	}
	
	/// <summary>
	/// A plain list stays where the finger left it.
	/// </summary>
	public virtual void EndScrolling () {
	}
	
	// The finger's position in the world.
	protected Vector3 PointerPosition () {
		return Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
	}
}
