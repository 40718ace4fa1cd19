using UnityEngine;

/// <summary>
/// Base of the ways an enemy moves (StraightPath, UpDownPath), through the enemy's Entity.
/// </summary>
public class CustomPath : MonoBehaviour
{
	[HideInInspector] public Transform myTransform;
	[HideInInspector] public Entity ent;
	[HideInInspector] public Enemy enemy;
	[HideInInspector] public BoxCollider col;
	[HideInInspector] public bool stopMove;
	
	public virtual void Awake ()
	{
		myTransform = transform;
		ent = GetComponent(typeof(Entity)) as Entity;
		enemy = GetComponent(typeof(Enemy)) as Enemy;
		col = GetComponent<BoxCollider>();
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
}
