/*
 * Plays a chain of explosions. Every interval seconds it spawns boom at a random point within
 * radius of itself and plays explosionSFX, until count reaches 0. On the frame after the last
 * spawn it can flash the camera, plays bigExplosionSFX, then destroys or deactivates itself and
 * clears alive. Start records originCount so that Reset can re-arm the chain, and can shake the
 * camera for the full length of the sequence.
 */
using UnityEngine;

[System.Serializable]
public class ExplosionGenerator : MonoBehaviour
{
    public GameObject boom;
    public float interval;
    public float toggle;

    public int count;
    public int radius;
    
    public CameraFade cameraFade;
    public bool lightening;
    public exSprite flash;

    [HideInInspector]
    public int originCount;

    public AudioClip explosionSFX;
    public AudioClip bigExplosionSFX;
    public AudioManager am;
    public ExplosionGenerator()
    {
        interval = 0.6f;
        count = 10;
        radius = 150;
        autoDestroy = true;
        alive = true;
    }

    public bool shake;
    public CameraController cc;

    public bool autoDestroy;
    public bool alive;
	public virtual void Awake()
	{
        cameraFade = Camera.main.GetComponent(typeof(CameraFade)) as CameraFade;
        cc = Camera.main.GetComponent(typeof(CameraController)) as CameraController;

        // Looks up the AudioManager by its scene object name.
        am = GameObject.Find("AudioManager").GetComponent(typeof(AudioManager)) as AudioManager;
	}
	public virtual void Start()
	{
        originCount = count;
		if (shake)
            cc.ShakeCamera(5, interval * count);
	}

	public virtual void Update()
	{
        if (count > 0)
        {
            if (toggle < interval)
            {
                toggle += TimerController.deltaTime;
            }
            else
            {
                // toggle starts at 0, so the first explosion comes a full interval after start.
                toggle = 0;

                if (flash != null)
                    flash.color = Color.black;
                
                am.PlaySFX(explosionSFX);
                GenerateBoom();
                count--;
            }
        }
        else
        {
            if (lightening)
                cameraFade.Lightening(0.5f);

            am.PlaySFX(bigExplosionSFX);
            if (autoDestroy)
                Destroy(gameObject);
            else
                gameObject.SetActive(false);
            
            alive = false;
        }

	}
    
    public virtual void Reset()
    {
        // Restores the count and alive only; toggle and the active state are left as they are.
        count = originCount;
        alive = true;
    }

    public virtual void GenerateBoom()
    {
        //random radius
        int radiusFix = Random.Range(0, radius);
        Vector3 generatePos = new Vector3();
        //angle
        int angleFix = Random.Range(0, 360);
        generatePos.x = transform.position.x + radiusFix * Mathf.Cos(angleFix * Mathf.Deg2Rad);
        // For example, radiusFix 100 at angle 90 gives an offset of (0, 100) from the generator.
        generatePos.y = transform.position.y + radiusFix * Mathf.Sin(angleFix * Mathf.Deg2Rad);
        generatePos.z = transform.position.z;

        Instantiate(boom, generatePos, Quaternion.identity);
    }
}
