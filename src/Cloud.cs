/*
 * Moves the object along x by speed times TimerController.deltaTime each frame, bounded by the x
 * positions of start and end. With loop set it wraps from one end to the other. Without loop it is
 * destroyed once it passes end. Awake can shift speed once by a random amount within plus or minus
 * randomRange.
 */
using UnityEngine;

[System.Serializable]
public class Cloud : MonoBehaviour
{
    public float speed;
    public Transform start, end;
    public bool loop;
    public bool randomSpeed;
    public float randomRange;

    public Transform myTransform;

	public virtual void Awake()
	{
        myTransform = transform;
        if (randomSpeed)
            speed += Random.Range(-randomRange, randomRange);
	}

	public virtual void Start()
	{
        
	}

	public virtual void Update()
	{
        Vector3 pos = myTransform.position;
        pos.x = myTransform.position.x + speed * TimerController.deltaTime;
        myTransform.position = pos;

        if (myTransform.position.x < start.position.x && loop)
        {
            pos = myTransform.position;
            pos.x = end.position.x;
            myTransform.position = pos;
        }

        if (myTransform.position.x > end.position.x)
        {
            if (loop)
            {
                pos = myTransform.position;
                pos.x = start.position.x;
                myTransform.position = pos;
            }
            else
            {
                Destroy(gameObject);
            }
        }
	}
}
