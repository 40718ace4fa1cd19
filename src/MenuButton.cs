using UnityEngine;

/// <summary>
/// A menu button that can be turned off: it sits on the object of the CustomButton it controls.
/// </summary>
public class MenuButton : MonoBehaviour {
	[HideInInspector]
	public CustomButton btn;
	
	public virtual void Awake () {
		FindButton();
	}
	
	/// <summary>
	/// A disabled button ignores taps.
	/// </summary>
	public virtual void SetEnabled (bool _enabled) {
		FindButton();
		btn.enabled = _enabled;
	}
	
	void FindButton () {
		if(btn == null)
			btn = GetComponent(typeof(CustomButton)) as CustomButton;
		
		if(btn == null)
			btn = gameObject.AddComponent(typeof(CustomButton)) as CustomButton;
	}
}
