/*
 * Options panel that toggles music, sound effects, tutorials and the game language, saving each
 * change through the Database. Start wires the checkbox callbacks and sets each box from the
 * static volumes and the first tutorial flag. ShowMenu pops the panel in over a fade and registers
 * HideMenu as the back action, which HideMenu removes again.
 */
using UnityEngine;

public class OptionMenu : MonoBehaviour {
	public CustomButton						backBtn;
	public BGFade							bgFade;
	public CameraController					cc;
	public AudioManager						am;
	public CheckBox							sfxBtn;
	public CheckBox							bgmBtn;
	public CheckBox							tutorialBtn;
	public MenuButton						languageBtn;
	public exSpriteFont						textLanguage;
	public GameObject						chineseIcon;
	public GameObject						englishIcon;
	Database								data;
	
	public virtual void Awake () {
		data = Database.Instance();
	}
	
	public virtual void Start () {
		backBtn.releaseFunc = HideMenu;
		sfxBtn.onFunc = SfxOn;
		sfxBtn.offFunc = SfxOff;
		
		bgmBtn.onFunc = BgmOn;
		bgmBtn.offFunc = BgmOff;
		
		tutorialBtn.onFunc = TutorialOn;
		tutorialBtn.offFunc = TutorialOff;
		
		languageBtn.btn.releaseFunc = SwitchGameLanguage;
		
		// A volume counts as on only at 1 or above, so any lower value, such as 0.5, shows the box
		// as off.
		if(AudioManager.bgmVol >= 1)  {
			bgmBtn.SetOn(true);
		}
		else  {
			bgmBtn.SetOn(false);
		}
		
		if(AudioManager.fxVol >= 1)  {
			sfxBtn.SetOn(true);
		}
		else  {
			sfxBtn.SetOn(false);
		}
		
		// Only the first tutorial flag decides this box's state.
		if(data.tutorials[0] == 1)  {
			tutorialBtn.SetOn(true);
		}
		else  {
			tutorialBtn.SetOn(false);
		}
	}
	
	public virtual void SwitchGameLanguage () {
		// Any language other than ZH switches to ZH, so the button toggles between the two.
		if(Language.CurrentLanguage () == LanguageCode.ZH)
		{
			Language.SwitchLanguage(LanguageCode.EN);
			chineseIcon.SetActive(false);
			englishIcon.SetActive(true);
		}
		else
		{
			Language.SwitchLanguage(LanguageCode.ZH);
			chineseIcon.SetActive(true);
			englishIcon.SetActive(false);
		}
		
		UpdateLanguageText();
	}
	
	public virtual void UpdateLanguageText () {
		if(Language.CurrentLanguage() == LanguageCode.ZH)		{
			textLanguage.text = "ZH";
			chineseIcon.SetActive(true);
			englishIcon.SetActive(false);
		}
		else  {
			textLanguage.text = "EN";
			chineseIcon.SetActive(false);
			englishIcon.SetActive(true);
		}
	}
	
	public virtual void TutorialOn () {
		// Turning tutorials on sets only the first flag back to 1, while TutorialOff clears every
		// flag, so the other flags stay 0 after re-enabling.
		data.tutorials[0] = 1;
		
		data.SaveTutorial();
	}
	
	public virtual void TutorialOff () {
		int	i;
		for(i = 0; i < data.tutorials.Length; i++)
		{
			data.tutorials[i] = 0;
		}
		data.SaveTutorial();
	}
	
	public virtual void BgmOn () {
		AudioManager.bgmVol = 1;
		data.SaveOption();
		// Music volume is applied to the playing source at once, while SfxOn and SfxOff only store
		// and save the effect volumes.
		am.bgm.volume = AudioManager.bgmVol;
	}
	
	public virtual void BgmOff () {
		AudioManager.bgmVol = 0;
		data.SaveOption();
		am.bgm.volume = AudioManager.bgmVol;
	}
	
	public virtual void SfxOn () {
		AudioManager.fxVol = 1;
		AudioManager.menuVol = 1;
		AudioManager.voiceVol = 0.8f;
		
		data.SaveOption();
	}
	
	public virtual void SfxOff () {
		AudioManager.fxVol = 0;
		AudioManager.menuVol = 0;
		AudioManager.voiceVol = 0;
		
		data.SaveOption();
	}
	
	public virtual void ShowMenu () {
        // The fade is placed 5 units further along z than this panel. Its handle is kept so that
        // HideMenu can hide it.
        bgFade = cc.ShowFade(transform.position.z + 5);
        gameObject.SetActive(true);
        am.PlaySound(am.menuPull);
        // The scale starts at 0.8 on x and y, and iTween grows it to 1 over 0.2 seconds with an
        // easeOutBack curve that overshoots before settling.
        transform.localScale = new  Vector3(0.8f,transform.localScale.y,transform.localScale.z);
        transform.localScale = new  Vector3(transform.localScale.x,0.8f,transform.localScale.z);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.easeOutBack));
        Stats.Analytics.LogEvent("GotoOption");
        	InputManager.Instance().AddBackFunction(HideMenu);
        // Each time the panel opens, the label and icons are synced to the current language.
        UpdateLanguageText();
        
    }
    
    public virtual void HideMenu () {
    	am.PlaySound(am.menuPush);
    	if(bgFade != null) bgFade.Hide();
    	InputManager.Instance().RemoveBackFunction(HideMenu);
        gameObject.SetActive(false);
    }
}
