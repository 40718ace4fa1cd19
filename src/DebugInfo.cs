using UnityEngine;

/// <summary>
/// Logs every frame, so console output grows quickly; attach only while debugging.
/// </summary>
public class DebugInfo : MonoBehaviour {
	// Use this for initialization
	void Start () {}
	// Update is called once per frame
	void Update () {
		Debug.Log(transform.position);
	}
}
