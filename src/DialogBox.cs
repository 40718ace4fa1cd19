/*
 * ShowDialog must come first: it activates the box, restores full scale after an earlier shrink
 * and clears the text. SetDialog then fills it, and Press closes it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The speech box beside the cat character: types its text out, then shows a button that sends
/// methodName to target.
/// </summary>
public class DialogBox : MonoBehaviour
{
	public exSpriteFont textDialog;
	public CustomButton btn;
	public exSpriteFont textBtn;
	public float charInterval = 0.02f;
	
	GameObject target;
	string methodName;
	
	public virtual void Start ()
	{
		btn.releaseFunc = Press;
	}
	
	public virtual void ShowDialog ()
	{
		gameObject.SetActive(true);
		transform.localScale = Vector3.one;
		textDialog.text = string.Empty;
		btn.gameObject.SetActive(false);
	}
	
	public virtual IEnumerator SetDialog (string text, string buttonText, GameObject _target, string _methodName)
	{
		target = _target;
		methodName = _methodName;
		btn.gameObject.SetActive(false);
		
		// Starting at one means each step shows one more character, so empty text goes straight to
		// the button.
		for(int i = 1; i <= text.Length; i++)
		{
			textDialog.text = text.Substring(0, i);
			yield return new WaitForSeconds(charInterval);
		}
		
		textBtn.text = buttonText;
		btn.gameObject.SetActive(true);
	}
	
	public virtual IEnumerator HideDialog ()
	{
		if(!gameObject.activeInHierarchy)
			yield break;
		
		// The tween calls Hide on this object when it ends and leaves the scale at zero until
		// ShowDialog resets it.
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "oncomplete", "Hide"));
		yield return new WaitForSeconds(0.2f);
	}
	
	public virtual void Hide ()
	{
		gameObject.SetActive(false);
	}
	
	public virtual void Press ()
	{
		btn.gameObject.SetActive(false);
		// With no target, the button only closes the box.
		if(target != null)
			target.SendMessage(methodName);
		StartCoroutine(HideDialog());
	}
}
