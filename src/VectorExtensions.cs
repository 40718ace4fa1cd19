using UnityEngine;

/// <summary>
/// A copy of the vector with the named parts replaced, e.g. pos.Apply(y: -400).
/// </summary>
public static class VectorExtensions
{
	public static Vector2 Apply (this Vector2 v, float? x = null, float? y = null)
	{
		return new Vector2(x ?? v.x, y ?? v.y);
	}
	
	public static Vector3 Apply (this Vector3 v, float? x = null, float? y = null, float? z = null)
	{
		return new Vector3(x ?? v.x, y ?? v.y, z ?? v.z);
	}
}
