/*
 * Pops up a result message and closes it on the next left mouse release. ShowMenu activates the
 * object, sets the text, plays the pull sound and tweens the scale from 0.8 up to 1 over 0.2
 * seconds, even while the time scale is zero. Update then hides the menu before calling hideFunc.
 */
using UnityEngine;
using ex2D;

[System.Serializable]
public class QuestionResultMenu : MonoBehaviour
{
    public Boo.Lang.ICallable hideFunc;
    public exSpriteFont text;
    public AudioManager am;
    public virtual void ShowMenu(string _text)
    {
        gameObject.SetActive(true);
        text.text = _text;					
        am.PlaySound(am.menuPull);	
        var scale = transform.localScale;
        scale.x = 0.8f;
        transform.localScale = scale;
        scale = transform.localScale;
        scale.y = 0.8f;
        transform.localScale = scale;
        iTween.ScaleTo(gameObject, iTween.Hash("ignoretimescale", true, "x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.spring));
    }

    public virtual void HideMenu()
    {
        gameObject.SetActive(false);
    }

    public virtual void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            HideMenu();
            // Called with no arguments; a null hideFunc throws here after the menu is already
            // hidden.
            hideFunc.Call(new object[0]);
        }	
    }
}
