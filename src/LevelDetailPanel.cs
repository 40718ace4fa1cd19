/*
 * Pop-up panel for the current stage: ShowMenu activates it, shrinks it to 80% on x and y and
 * springs it back to full size over 0.2 seconds, then fills the title from Database. ShowPlayMenu
 * and ShowLockMenu show or hide the play button before showing the panel.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelDetailPanel : BasePanel
{
	public exSpriteFont textTitle;
	public exSpriteFont textDexription;
	public CustomButton playBtn;
	
	public override void ShowMenu ()
	{
		gameObject.SetActive (true);
		
		transform.localScale = new Vector3 (0.8f, transform.localScale.y, transform.localScale.z);
		transform.localScale = new Vector3 (transform.localScale.x, 0.8f, transform.localScale.z);
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.spring));
		
		textTitle.text = Database.Instance().GetCurStageName ();
	}
	
	public virtual void ShowPlayMenu ()
	{
		playBtn.gameObject.SetActive (true);
		ShowMenu();
	}
	
	public virtual void ShowLockMenu ()
	{
		playBtn.gameObject.SetActive (false);
		ShowMenu();
	}
	
	public override void HideMenu ()
	{
		gameObject.SetActive (false);
	}
}
