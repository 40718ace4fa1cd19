/*
 * Base class for menus that switch to one another either by a camera fade or by a camera slide,
 * sharing MenuSystem state: curMenu, lastMenu and an isSliding flag that blocks new transitions
 * until a slide ends. FadeTo stores the target and has CameraFade call SwitchTo, which hides this
 * menu and shows the target. SlideTo lowers the nav bar, then Sliding shows the target and moves
 * the camera to its cameraTarget. SlideFinish then clears the flag, raises the target's nav bar
 * and hides this menu.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMenu : MonoBehaviour
{
	/// <summary>
	/// Set by FadeTo or SlideTo and read later by SwitchTo, Sliding and SlideFinish, which run as
	/// callbacks.
	/// </summary>
	private GameMenu target;
	
	public Transform cameraTarget;
	public GameObject navigate;
	
	public virtual void DisplayMenu ()
	{
		this.gameObject.SetActive(true);
		
		navigate.SetActive(false);
	}
	
	public virtual void DisplayNav ()
	{
		this.gameObject.SetActive(true);
		
		navigate.SetActive(true);
	}
	
	public virtual void SetDefault ()
	{
		this.gameObject.SetActive(false);
		
		navigate.SetActive(false);
	}
	
	public virtual void ShowMenu ()
	{	
		MenuSystem.Instance().curMenu = this;
		
		this.gameObject.SetActive(true);
		
		TutorialManager.Instance().ShowMenu();
	}
	
	public virtual void HideMenu ()
	{	
		MenuSystem.Instance().lastMenu = this;
		
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Snaps the nav bar to local y -800, then eases it up to -550 over 0.2 seconds.
	/// </summary>
	public virtual void ShowNav ()
	{
		AudioManager am = AudioManager.Instance();
		
		if(navigate != null)
		{
			navigate.SetActive(true);
			navigate.transform.localPosition = new Vector3(navigate.transform.localPosition.x, -800, navigate.transform.localPosition.z);
			iTween.MoveTo(navigate, iTween.Hash("time", 0.2f, "islocal", true,
                            "y", -550, "oncompletetarget", this.gameObject, "oncomplete",
			                "HideNav", "EaseType", iTween.EaseType.easeOutQuad));
        }
	}
	
	public virtual void FadeTo (GameMenu _target)
	{
		if(MenuSystem.Instance().isSliding)
			return;
		
		target = _target;
		// SwitchTo is passed by name, so renaming that method breaks the fade callback.
		CameraFade.Instance().FadeTo(this.gameObject, "SwitchTo", 0.1f);
	}
	
	public virtual void SwitchTo()
	{	
		MenuSystem.Instance().lastMenu = this;
		
		HideMenu();
		target.ShowMenu();
	}
	
	public virtual void SlideTo (GameMenu _target)
	{
		if(MenuSystem.Instance().isSliding)
			return;
		
		MenuSystem.Instance().lastMenu = this;
		
		AudioManager am = AudioManager.Instance();
		
		// Sliding later moves the camera to target.cameraTarget, so the target is stored only when
		// it has one.
		if(_target.cameraTarget != null)
			target = _target;
		
		if(navigate != null)
		{
            iTween.MoveTo(navigate, iTween.Hash("time", 0.2f, "islocal", true,
                            "y", -800, "oncompletetarget", this.gameObject, "oncomplete",
				           "Sliding", "EaseType", iTween.EaseType.easeInQuad));
			am.PlaySound(am.liftDown);
		}
		
		else
			Sliding();
		

		// When navigate is null, Sliding has already run by this point, but the flag is cleared
		// only in SlideFinish after the 0.6 second camera tween, so it still blocks input for the
		// whole slide.
		MenuSystem.Instance().isSliding = true;
	}
	
	public virtual void Sliding()
	{	
		AudioManager am = AudioManager.Instance();
		
		if(navigate != null)
		{
			navigate.SetActive(false);
		}

		CameraController cam = CameraController.Instance();
		
		target.ShowMenu();
		
		iTween.MoveTo(cam.gameObject, iTween.Hash("time", 0.6f, "x", target.cameraTarget.position.x, 
		                                          "y", target.cameraTarget.position.y,
		               "oncompletetarget", this.gameObject, "oncomplete", "SlideFinish", "EaseType", iTween.EaseType.easeInOutQuad));
		
		am.PlaySound(am.liftUp);
	}
	
	public virtual void SlideFinish()
	{	
		MenuSystem.Instance().isSliding = false;
		
		target.ShowNav();
		HideMenu();
	}
	
	public virtual void Main()
	{

	}
}
