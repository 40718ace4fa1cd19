/*
 * Pops up a tutorial tip with a sound and a spring scale animation, and after tapInterval seconds
 * of TimerController time shows the tap prompt and closes on the next mouse-button release.
 */
using UnityEngine;

[System.Serializable]
public class TutorialCatsTip : MonoBehaviour
{
    public bool skip;
    public GameObject tap;
    public float tapToggle;
    public float tapInterval;
    public AudioManager am;
    public TutorialManager tm;

    public virtual void ShowMenu(){
        gameObject.SetActive(true);
        am.PlaySound (am.menuPull);
		transform.localScale = new Vector3 (.8f, transform.localScale.y, transform.localScale.z);
		transform.localScale = new Vector3 (transform.localScale.x, .8f, transform.localScale.z);
    	iTween.ScaleTo(gameObject,iTween.Hash("ignoretimescale",true,
                                              "x",1, "y", 1, "time", .2f,"easetype", iTween.EaseType.spring));
    }

    public virtual void HideMenu(){
        gameObject.SetActive(false);
    }

	public virtual void Update(){
        if (tapToggle < tapInterval)
            tapToggle += TimerController.deltaTime;
        else{
            skip = true;
            tap.SetActive(true);
        }
        // skip stays true once set, so any later release closes the panel; here closing only
        // deactivates it.
        if(skip && Input.GetMouseButtonUp(0))
           HideMenu();
    }
}
