using UnityEngine;

/// <summary>
/// Base of the shells thrown in an arc (the rich cat's coins): launched from startPos with initVel
/// so as to come down on the target under gravity.
/// </summary>
public class ThrowObject : MonoBehaviour
{
	[HideInInspector] public Entity ent;
	[HideInInspector] public Vector3 startPos;
	[HideInInspector] public Vector3 dir;
	[HideInInspector] public Vector3 initVel;
	[HideInInspector] public float angle;
	
	protected float gravity;
	
	public virtual void Awake ()
	{
		ent = GetComponent(typeof(Entity)) as Entity;
	}
	
	public virtual void Init (Transform _t)
	{
		gameObject.SetActive(true);
		ent.alive = true;
		transform.position = _t.position;
		startPos = _t.position;
	}
	
	public virtual void SetDamage (float _damage)
	{
	}
	
	public virtual void SetTargetPos (Vector3 _targetPos)
	{
	}
	
	public virtual void UpdateTarget ()
	{
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void Explode ()
	{
		ent.alive = false;
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
	}
	
	/// <summary>
	/// The launch velocity that brings a shell from _startPos to _targetPos under _gravity, in the
	/// time the straight way takes at _speed.
	/// </summary>
	public virtual Vector3 GetInitVel (float _speed, float _gravity, Vector3 _startPos, Vector3 _targetPos)
	{
		gravity = _gravity;
		Vector3 way = _targetPos - _startPos;
		way.z = 0;
		float time = Mathf.Max(way.magnitude / _speed, 0.1f);
		
		return new Vector3(way.x / time, way.y / time + 0.5f * _gravity * time, 0);
	}
	
	/// <summary>
	/// Where the shell is _time seconds after launch (the vertical speed is initVel's).
	/// </summary>
	public virtual Vector3 GetPathPos (float _initVelX, float _time)
	{
		return startPos + new Vector3(_initVelX * _time, initVel.y * _time - 0.5f * gravity * _time * _time, 0);
	}
}
