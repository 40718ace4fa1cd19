using UnityEngine;

//http://answers.unity3d.com/questions/193358/how-do-i-rotate-the-view-using-a-mouse-drag.html

[System.Serializable]
public class DragTest : MonoBehaviour {
	// Use this for initialization
	public new virtual void Start () {
	
	}
	
	// Update is called once per frame
	public new virtual void Update () {
	
	}
	
	/// <summary>
	/// Unity calls this each frame while the button stays held after pressing on this collider.
	/// </summary>
	public new virtual void OnMouseDrag() {
		transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}
	
	public new virtual void Main() {
	}
}
