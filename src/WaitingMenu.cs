/*
 * Minimal popup that scales in from 0.8 to 1 with a sound, ignoring time scale, and hides by
 * deactivating. Unlike Tips, it registers no back action and has no tap dismissal.
 */
using UnityEngine;

public class WaitingMenu : MonoBehaviour {

    public AudioManager am;
    public exSpriteFont text;

    public virtual void ShowMenu () {
        gameObject.SetActive(true);
        am.PlaySound(am.menuPull);
        transform.localScale = new  Vector3(0.8f,transform.localScale.y,transform.localScale.z);
        transform.localScale = new  Vector3(transform.localScale.x,0.8f,transform.localScale.z);
        iTween.ScaleTo(gameObject, iTween.Hash("ignoretimescale", true,"x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.easeOutBack));
    }
    
    public virtual void HideMenu () {
        gameObject.SetActive(false);
    }
    
    public virtual void Update() {
    }
}
