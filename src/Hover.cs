using UnityEngine;

/// <summary>
/// Bobs the object up and down around initPos (the stage map's arrow).
/// </summary>
public class Hover : MonoBehaviour
{
	public Vector3 initPos;
	public float height = 10;
	public float speed = 4;
	
	public virtual void Start ()
	{
		initPos = transform.position;
	}
	
	public virtual void Update ()
	{
		transform.position = initPos + new Vector3(0, Mathf.Sin(Time.time * speed) * height, 0);
	}
}
