/*
 * Minimal kinematics shared by other scripts, which read myTransform and write velocity,
 * acceleration and alive directly. Unless velocityOff is set, each frame velocity gains
 * acceleration times 60 times deltaTime, and the position (local if isLocal) moves by velocity
 * times deltaTime. rotateOn spins about z at rotateSpeed degrees per second. SetAutoDestroy
 * destroys the object after lifeTime seconds.
 */
using UnityEngine;

[System.Serializable]
public class Entity : MonoBehaviour
{
    public Vector3 velocity;
    [HideInInspector]
    public Transform myTransform;
    public bool alive;
    public Vector3 acceleration;

    public bool isLocal;
    public Entity()
    {
        acceleration = Vector3.zero;
        lifeTime = 1;
    }
    bool autoDestroy;
    float lifeTime;
    public bool velocityOff;
    
    float lifeTimer;
    public virtual void SetAutoDestroy(bool _autoDestroy, float _lifeTime)
    {
        autoDestroy = _autoDestroy;
        lifeTime = _lifeTime;
    }

	public virtual void Awake()
	{
        myTransform = transform;
	}

    public virtual Transform GetTransform()
    {
        // Caches the transform on demand for callers that run before Awake.
        if (myTransform != null)
            return myTransform;
        else
        {
            myTransform = transform;
            return transform;
        }
    }

    public virtual Vector3 GetVelocity()
    {
        // With motion on, this is the displacement for this frame; for example, velocity (600, 0,
        // 0) with deltaTime 0.02 gives (12, 0, 0). With velocityOff it is the raw stored vector.
        return (velocityOff ? velocity : velocity * TimerController.deltaTime);
    }

    public virtual bool CanTarget()
    {
        return (alive && collider.enabled ? true : false);
    }

    public bool rotateOn;
    public float rotateSpeed;
	public virtual void Update()
	{
        if (!velocityOff)
        {
            // The factor 60 means acceleration.y of -3 changes velocity by -180 per second.
            velocity = velocity + acceleration * 60 * TimerController.deltaTime;

            if (isLocal)
                myTransform.localPosition = myTransform.localPosition + velocity * TimerController.deltaTime;
            else
                myTransform.position = myTransform.position + velocity * TimerController.deltaTime;
        }
        
        if (rotateOn)
        {
            Vector3 angles = myTransform.eulerAngles;
            angles.z = myTransform.eulerAngles.z + rotateSpeed * TimerController.deltaTime;
            myTransform.eulerAngles = angles;
        }

        if (autoDestroy)
        {
            // lifeTimer only counts while autoDestroy is on and is never reset, so enabling it
            // late still needs the full lifeTime.
            if (lifeTimer < lifeTime)
            {
                lifeTimer += TimerController.deltaTime;
            }
            else
            {
                Destroy(gameObject);
            }
        }
	}
}
