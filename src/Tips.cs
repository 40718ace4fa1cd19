/*
 * Popup that shows a message and closes on a mouse release once tapInterval seconds of
 * TimerController time have passed; the tap hint appears at that point. ShowMenu registers
 * HideMenu as the back action, and HideMenu removes it.
 */
using UnityEngine;

public class Tips : MonoBehaviour {

	public bool				skip;
	public GameObject		 tap;
	public float tapToggle; 
	public float tapInterval;
	
    public AudioManager                             am;
    public exSpriteFont                             text;
    
    InputManager                                    im;

    public virtual void Awake ()
    {
        // Needs a scene object named "InputManager" that carries an InputManager component.
        im = GameObject.Find("InputManager").GetComponent(typeof(InputManager)) as InputManager;
    }

	public virtual void Start () {
	}
	
    public virtual void ShowMenu (string _text) {
        gameObject.SetActive(true);
        text.text = _text;
        am.PlaySound(am.menuPull);
        transform.localScale = new  Vector3(0.8f,transform.localScale.y,transform.localScale.z);
        transform.localScale = new  Vector3(transform.localScale.x,0.8f,transform.localScale.z);
        iTween.ScaleTo(gameObject, iTween.Hash("ignoretimescale", true,"x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.easeOutBack));
        im.AddBackFunction(HideMenu);
    }
    
    public virtual void HideMenu () {
        im.RemoveBackFunction(HideMenu);
        gameObject.SetActive(false);
    }
    
    public virtual void Update() {
		// Nothing in this class resets tapToggle or skip, so after the first interval, later
		// showings close on the first release.
		if (tapToggle < tapInterval)
		{
			tapToggle += TimerController.deltaTime;
		}
		else
		{
			skip = true;
			tap.SetActive(true);
		}
		
  		if(skip == true && Input.GetMouseButtonUp(0))
  		{
            HideMenu();
  		}
    }
}
