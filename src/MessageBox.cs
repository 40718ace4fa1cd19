/*
 * A modal message panel with four layouts (plain, OK, yes/no and yes/mid/no), chosen by the
 * MessageData type. Each Show method sets the title and description, wraps the text, toggles the
 * button objects and stores its callbacks. The yes, mid and no buttons go through YesFunc, MidFunc
 * or NoFunc, which hide the panel before calling the stored action. HideMenu itself runs any
 * pending OK callback.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Builtins;
using Boo.Lang.Runtime;

[System.Serializable]
public class MessageBox : BasePanel {
	public CustomButton yesBtn;
	public CustomButton noBtn;
	public CustomButton okBtn;
	public CustomButton midBtn;
	
	public exSpriteFont textTitle;
	public exSpriteFont textDescription;
	
	private System.Action yesFunc;
	private System.Action okFunc;
	private System.Action midFunc;
	private System.Action noFunc;
	
	public WrapText wrapText;
	
	public exSpriteFont textYes;
	public exSpriteFont textNo;
	public exSpriteFont textOK;
	public exSpriteFont textMid;
	
	public override void Start (){
		base.Start();
		
		// OK only closes the panel; its callback runs from HideMenu.
		okBtn.releaseFunc = HideMenu;
		noBtn.releaseFunc = NoFunc;
		
		AttachWrapText();
	}
	
	public virtual void  AttachWrapText (){
		// Looked up lazily so DoWrapText still works if a Show call comes before Start.
		if (wrapText == null)
			wrapText = textDescription.gameObject.GetComponent("WrapText") as WrapText;
	}

	/// <summary>
	/// The panel is hidden before the callback runs, so a callback that shows another message is
	/// not hidden afterwards.
	/// </summary>
	public virtual void  MidFunc (){
		HideMenu();		
		midFunc();
	}

	public virtual void  YesFunc (){
		HideMenu();		
		yesFunc();
	}
	public virtual void  NoFunc (){
		HideMenu();		
		
		// The no callback is optional, so a yes/no box may pass null.
		if (noFunc != null)
			noFunc();
	}
	
	public virtual void  ShowMessage (MessageData m){
		// Types not listed here leave the panel unchanged.
		if (m.type == MessageBoxType.YN)
			ShowYNMessage(m.title,m.message,m.yesFunc,m.noFunc);
		else if (m.type == MessageBoxType.Message)
			ShowMessage(m.title,m.message);
		else if (m.type == MessageBoxType.OK)
			ShowOkMessage(m.title,m.message,m.okFunc);
		else if (m.type == MessageBoxType.Choose)
			ShowMessage(m.title,m.message,m.yesFunc,m.midFunc,m.noFunc);
	}
	
	public virtual void  ShowOkMessage (string _title,string _message,System.Action _okFunc){
		ShowMenu();
		textTitle.text = _title;
		textDescription.text = _message;
		
		DoWrapText();
		
		yesBtn.gameObject.SetActive(false);
		noBtn.gameObject.SetActive(false);
		okBtn.gameObject.SetActive(true);
		midBtn.gameObject.SetActive(false);
		
		// Runs once, the next time the panel is hidden through HideMenu, whether by the OK button
		// or otherwise.
		okFunc = _okFunc;
	}
	
	public virtual void  ShowYNMessage (string _title,string _message,System.Action _yesFunc,System.Action _noFunc){
		ShowMenu();
		textTitle.text = _title;
		textDescription.text = _message;
		
		DoWrapText();
		
		yesFunc = _yesFunc;
		yesBtn.releaseFunc = YesFunc;
		noFunc = _noFunc;
		noBtn.releaseFunc = NoFunc;
		
		yesBtn.gameObject.SetActive(true);
		noBtn.gameObject.SetActive(true);
		okBtn.gameObject.SetActive(false);
		midBtn.gameObject.SetActive(false);
		
	}
	
	
	public virtual void  ShowMessage (string _title,string _message,System.Action _yesFunc,System.Action _midFunc,System.Action _noFunc){
		ShowMenu();
		textTitle.text = _title;
		textDescription.text = _message;
		
		DoWrapText();
		
		yesFunc = _yesFunc;
		yesBtn.releaseFunc = YesFunc;
		
		midFunc = _midFunc;
		midBtn.releaseFunc = MidFunc;
		
		noFunc = _noFunc;
		noBtn.releaseFunc = NoFunc;
		
		yesBtn.gameObject.SetActive(true);
		noBtn.gameObject.SetActive(true);
		midBtn.gameObject.SetActive(true);
		okBtn.gameObject.SetActive(false);	
	}
	
	
	/// <summary>
	/// The plain layout shows only OK and leaves okFunc as it was, so a callback from an earlier OK
	/// box that was never closed still runs on hide.
	/// </summary>
	public virtual void  ShowMessage (string _title,string _message){
		ShowMenu();
		textTitle.text = _title;
		textDescription.text = _message;
		
		DoWrapText();
		
		yesBtn.gameObject.SetActive(false);
		noBtn.gameObject.SetActive(false);
		okBtn.gameObject.SetActive(true);
		midBtn.gameObject.SetActive(false);
	}
	
	public virtual void  DoWrapText (){
		AttachWrapText();
		wrapText.Wrap();
	}
	
	
	public override void  HideMenu (){
		base.HideMenu();

		// Cleared before the call so the ok callback runs once, and one it sets is kept.
		if (okFunc != null){
			System.Action func = okFunc;
			okFunc = null;
			func();
		}
			
	}
	
}
