using UnityEngine;

/// <summary>
/// Base of the pop-up panels: ShowMenu pops the panel in over a fade with the back key closing it,
/// HideMenu takes all of it away again.
/// </summary>
[System.Serializable]
public class BasePanel : MonoBehaviour {
	public AudioManager am;
	public CameraController cc;
	public CustomButton backBtn;
	
	// Set by ShowMenu; the fade sits behind the panel while it is shown.
	[HideInInspector]
	public BGFade bgFade;
	
	public virtual void Awake () {
		if(am == null) am = AudioManager.Instance();
		if(cc == null) cc = CameraController.Instance();
	}
	
	public virtual void Start () {
		if(backBtn != null)
			backBtn.releaseFunc = HideMenu;
	}
	
	public virtual void ShowMenu () {
		gameObject.SetActive(true);
		
		// A panel shown again keeps one fade, 5 units behind it.
		if(bgFade != null) bgFade.Hide();
		bgFade = cc.ShowFade(transform.position.z + 5);
		
		am.PlaySound(am.menuPull);
		
		transform.localScale = new Vector3(0.8f, 0.8f, transform.localScale.z);
		iTween.ScaleTo(gameObject, iTween.Hash("ignoretimescale", true, "x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.easeOutBack));
		
		// Paired with the removal in HideMenu.
		InputManager.Instance().AddBackFunction(HideMenu);
	}
	
	public virtual void HideMenu () {
		am.PlaySound(am.menuPush);
		
		if(bgFade != null) bgFade.Hide();
		bgFade = null;
		
		InputManager.Instance().RemoveBackFunction(HideMenu);
		gameObject.SetActive(false);
	}
}
