/*
 * Each frame copies the target's local x, scaled by factor, onto this object's x; factor 0.5 moves
 * it at half the target's speed.
 */
using System;
using UnityEngine;

[Serializable]
public class MapParellax : MonoBehaviour
{
	public Transform target;
	public Transform myTransform;
	public float factor = 1;
	
	public virtual void Main() {}
	public virtual void Reset ()
	{
		myTransform = transform;
	}
	
	public virtual void Update ()
	{	
		float x = target.localPosition.x * factor;
		myTransform.localPosition = new Vector3 (x, myTransform.localPosition.y, myTransform.localPosition.z);
	}
}
