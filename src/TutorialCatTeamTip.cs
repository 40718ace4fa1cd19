/*
 * Pops up a tutorial tip with a sound and a spring scale animation. Once tapInterval seconds of
 * TimerController time have passed, it shows the tap prompt and closes on a mouse-button release,
 * opening the cat mood tip next.
 */
using UnityEngine;

[System.Serializable]
public class TutorialCatTeamTip : MonoBehaviour
{
    public bool skip;
    public GameObject tap;
    public float tapToggle;
    public float tapInterval;
    public AudioManager am;
    public TutorialManager tm;
    public TutorialCatMoodTip catMoodTip;

    public virtual void ShowMenu(){
        gameObject.SetActive(true);
        am.PlaySound (am.menuPull);
		transform.localScale = new Vector3 (.8f, transform.localScale.y, transform.localScale.z);
		transform.localScale = new Vector3 (transform.localScale.x, .8f, transform.localScale.z);
    	// Starting from 0.8 on x and y, the panel springs to full size in 0.2 seconds even while
    	// the game is paused.
    	iTween.ScaleTo(gameObject,iTween.Hash("ignoretimescale",true,
                                              "x",1, "y", 1, "time", .2f,"easetype", iTween.EaseType.spring));
    }

    public virtual void HideMenu(){
        gameObject.SetActive(false);
        catMoodTip.ShowMenu();

    }

    public virtual void Update(){
        if (tapToggle < tapInterval)
            tapToggle += TimerController.deltaTime;
        else{
            skip = true;
            tap.SetActive(true);
        }
        if(skip && Input.GetMouseButtonUp(0))
           HideMenu();
    }
}
