using UnityEngine;

/// <summary>
/// The tip about the cats' mood, shown after the cat team tip; a tap closes it once tapInterval
/// has passed since it was shown.
/// </summary>
[System.Serializable]
public class TutorialCatMoodTip : MonoBehaviour
{
    public bool skip;
    public GameObject tap;
    public float tapToggle;
    public float tapInterval;
    public AudioManager am;
    public TutorialManager tm;

    public virtual void ShowMenu(){
        gameObject.SetActive(true);
        // The delay starts again on every showing, so the tap that closed the cat team tip does
        // not close this one too.
        skip = false;
        tapToggle = 0;
        tap.SetActive(false);
        am.PlaySound (am.menuPull);
		transform.localScale = new Vector3 (.8f, .8f, transform.localScale.z);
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
        if(skip && Input.GetMouseButtonUp(0))
           HideMenu();
    }
}
