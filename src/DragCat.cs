/*
 * A falling cat hanging from a coloured balloon. Nothing moves while drag is set. With drop set,
 * dropSpeed gains 1250 per second downward. Otherwise, on the first frame the balloon pops: a coin
 * sound plays, boomCoins spawns 90 units above, one coin is added, and the Open trigger fires. It
 * then starts at 500 downward and gains 1250 per second upward, so it turns to rising after 0.4 s.
 * gravityOff keeps dropSpeed changing but freezes position. The cat is destroyed once y leaves
 * -1000..1000 or x falls more than 1200 behind the camera.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DragCat : MonoBehaviour
{
    public float dropSpeed;
    Transform myTransform;
    public bool drag;
    public float rotationSpeed;
    public bool gravityOff;
    public exSprite ballon;
    Animator anim;
    bool open;
    public bool drop;
	public virtual void Awake()
	{
        myTransform = transform;
        anim = ballon.gameObject.GetComponent("Animator") as Animator;
	}

	public virtual void Start()
	{
        rotationSpeed = UnityEngine.Random.Range(-0.3f, 1.0f);
        // Random hue, with saturation 0.6 and brightness 1.
        ballon.color = new HSBColor(UnityEngine.Random.value, 0.6f, 1).ToColor();

        Vector3 pos = transform.position;
        // z is pinned to 0 so the cat shares the play plane.
        pos.z = 0;
        transform.position = pos;
	}

	public virtual void Update()
	{
        if (!drag)
        {
            if (drop)
            {
                dropSpeed -= 1250 * TimerController.deltaTime;
                if (!gravityOff)
                {
                    Vector3 pos = myTransform.position;
                    pos.y = myTransform.position.y + dropSpeed * TimerController.deltaTime;
                    myTransform.position = pos;
                }
            }
            else
            {
                // open latches, so the pop and coin reward happen once per instance.
                if (!open)
                {
                    Database db = Database.Instance();
                    AudioManager am = AudioManager.Instance();

                    am.PlaySFX(am.moneyClip[0]);
                    Instantiate(db.boomCoins, transform.position + new Vector3(0, 90, 0), Quaternion.identity);
                    ScoreManager.Instance().AddCoins(1);
                    dropSpeed = -500;
                    anim.SetTrigger("Open");
                    open = true;
                }
                dropSpeed += 1250 * TimerController.deltaTime;
                if (!gravityOff)
                {
                    Vector3 pos = myTransform.position;
                    pos.y = myTransform.position.y + dropSpeed * TimerController.deltaTime;
                    myTransform.position = pos;
                }
            }

			if (myTransform.position.y >= -1000 && myTransform.position.y <= 1000)
			{
				if (myTransform.position.x - Camera.main.transform.position.x < -1200)
				{
					Destroy(gameObject);
				}
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
}
