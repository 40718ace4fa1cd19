using UnityEngine;

/// <summary>
/// A bar showing a value from 0 to 1 as the x scale of its fill.
/// </summary>
public class HPbar : MonoBehaviour
{
	public Transform bar;
	
	[HideInInspector]
	public float value = 1;
	
	public virtual void SetValue (float _value)
	{
		value = Mathf.Clamp01(_value);
		
		Vector3 scale = bar.localScale;
		scale.x = value;
		bar.localScale = scale;
	}
}
