using UnityEngine;
using System.Collections;

/// <summary>
/// The cat that talks on the result screen: slides in from the side, and out again.
/// </summary>
public class CatCharacter : MonoBehaviour
{
	public float showX = 0;
	public float hideX = -600;
	public float time = 0.3f;
	
	public virtual void ShowCharacter ()
	{
		gameObject.SetActive(true);
		transform.localPosition = new Vector3(hideX, transform.localPosition.y, transform.localPosition.z);
		iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "x", showX, "time", time, "easetype", iTween.EaseType.easeOutQuad));
	}
	
	public virtual IEnumerator HideCharacter ()
	{
		if(!gameObject.activeInHierarchy)
			yield break;
		
		// The tween hides the object when it ends, so the character goes even if the caller stops.
		iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "x", hideX, "time", time, "easetype", iTween.EaseType.easeInQuad,
		                                      "oncomplete", "Hide"));
		yield return new WaitForSeconds(time);
	}
	
	public virtual void Hide ()
	{
		gameObject.SetActive(false);
	}
}
