using UnityEngine;

/// <summary>
/// The title screen; its start button fades to the hub.
/// </summary>
[System.Serializable]
public class TitleMenu : GameMenu {
	public CustomButton startBtn;
	
	public virtual void Start () {
		startBtn.releaseFunc = FadeToReadyMenu;
	}
	
	public override void ShowMenu () {
		base.ShowMenu();
		
		// Nothing lies behind the title for the back key to return to.
		InputManager.Instance().ClearBackFunction();
	}
	
	public virtual void FadeToReadyMenu () {
		FadeTo(MenuSystem.Instance().readyMenu);
	}
}
