using UnityEngine;

/// <summary>
/// Holds the enemy where it is, bobbing up and down (a boss that has reached the ship).
/// </summary>
public class UpDownPath : CustomPath
{
	public float amplitude = 60;
	public float period = 2;
	
	float baseY;
	float toggle;
	
	public override void Start ()
	{
		ent.velocity = Vector3.zero;
		ent.velocityOff = true;
		baseY = myTransform.position.y;
	}
	
	public override void Update ()
	{
		toggle += TimerController.deltaTime;
		Vector3 pos = myTransform.position;
		pos.y = baseY + amplitude * Mathf.Sin(toggle * 2 * Mathf.PI / period);
		myTransform.position = pos;
	}
}
