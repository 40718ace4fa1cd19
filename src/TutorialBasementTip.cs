/*
 * Tutorial popup that freezes the ship list and, once dismissed, hands the tutorial's tap button
 * to the ship upgrade step. It is dismissed by the same timed rule as Tips: after tapInterval
 * seconds, a mouse release calls HideMenu.
 */
using UnityEngine;

public class TutorialBasementTip : MonoBehaviour {
    
    public bool             skip;
    public GameObject       tap;
    public float tapToggle; 
    public float tapInterval;
    public AudioManager am;
    public TutorialManager  tm;

    public virtual void ShowMenu () {
        tm.shipBoard.list.enabled = false;
        
        gameObject.SetActive(true);
        am.PlaySound(am.menuPull);
        transform.localScale = new  Vector3(0.8f,transform.localScale.y,transform.localScale.z);
        transform.localScale = new  Vector3(transform.localScale.x,0.8f,transform.localScale.z);
        // ignoretimescale lets the pop-in play even while the time scale is 0.
        iTween.ScaleTo(gameObject, iTween.Hash("ignoretimescale", true,"x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.easeOutBack));
        
        Stats.Analytics.LogEvent("System Tutorial Start");
    }
    
    public virtual void HideMenu () {
        gameObject.SetActive(false);
        // The tap button is shown through its parent, wired to TutorialManager.TapShip and moved
        // onto shipUpgradeBtn's x and y while keeping its own z. Then the tip bar prompt appears.
        tm.tapBtn.transform.parent.gameObject.SetActive(true);
        tm.tapBtn.releaseFunc = tm.TapShip;
        tm.tapBtn.transform.position = new Vector3(tm.shipUpgradeBtn.position.x, tm.tapBtn.transform.position.y, tm.tapBtn.transform.position.z);
        tm.tapBtn.transform.position = new Vector3(tm.tapBtn.transform.position.x, tm.shipUpgradeBtn.position.y, tm.tapBtn.transform.position.z);
        tm.tipBar.Show("Upgrade your ship !", 1);
    }
    
    public virtual void Update() {
		if (tapToggle < tapInterval)
		{
			tapToggle += TimerController.deltaTime;
		}
		else
		{
			skip = true;
			tap.SetActive(true);
		}
		
  		if(skip == true && Input.GetMouseButtonUp(0))
  		{
            HideMenu();
  		}
    }
}
