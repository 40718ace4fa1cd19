using UnityEngine;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class TutorialCha : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
