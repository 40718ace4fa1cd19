/*
 * Runs the main menu screen that sits between the title screen and a run. Awake caches the manager
 * singletons, Start wires the buttons and fills selStrings with level names, and UpdateText
 * redraws distance, coins, fish, rank progress and the new-cat label from the Database. GameStart
 * checks stamina, ship ownership and that every team slot holds a cat before it spends stamina and
 * slides the camera to GameManager. The mainMenu flag and the FadeToTitle back handler are set on
 * entry and cleared on each way out.
 */
using UnityEngine;

public class BaseMenu : MonoBehaviour
{
    public CustomButton gameStartBtn;
    public CustomButton catBtn;
    public CustomButton quitBtn;
    public CatSelectBar catSelectBar;
    public CatTeamBar catTeamBar;
    CameraController cc;
    AudioManager am;
    TutorialManager tm;
    ScoreManager sm;
    GameManager gm;
	WeaponManager wm;
	Database data;
    UnlockManager ulm;
    EnemyManager em;
    MissionManager mm;
	public CatsMenu catsMenu;
	public exSpriteFont TextDistance;
	public exSpriteFont TextTotalExp;
	public exSpriteFont TextTotalFish;
	
	public bool mainMenu;
	
	public CameraFade cameraFade;
	public ShipBoard shipBoard;

	public exSprite	expBar;
	public exSpriteFont TextLevel;
    public exSpriteFont TextCatNew;
	
	public GameObject block;
    
    public CustomButton shopBtn;
    
    public Tips tips;
    
    //player lvl
    public exSpriteFont distancePointText;
    
    //Title Menu
    public TitleMenu titleMenu;
    
    public int selGridInt = 0;
    /// <summary>
    /// Start fills this with one name per EnemyManager level, in the same order as em.levels.
    /// </summary>
    public string[] selStrings;
    
    /// <summary>
    /// Only caches singletons, so that Start, which Unity runs after the Awake calls, can use them.
    /// </summary>
    public virtual void Awake ()
    {
        cc = CameraController.Instance();
        am = AudioManager.Instance();
        gm = GameManager.Instance();
        wm = WeaponManager.Instance();
        tm = TutorialManager.Instance();
        sm = ScoreManager.Instance();
        data = Database.Instance();
        ulm = UnlockManager.Instance();
        em = EnemyManager.Instance();
        mm = MissionManager.Instance();
    }
    
    public virtual void Start ()
    {
        gameStartBtn.releaseFunc = GameStart;
        
        // Points every rank entry's callback at UnlockManager.GetFish.
        ulm.SetRankUpFunc();
        
        UpdateText();
        
        quitBtn.releaseFunc = FadeToTitle;
        
        selStrings = new string[em.levels.Length];
        
        for(int i = 0; i < em.levels.Length; i++)
        {
            selStrings[i] = em.levels[i].name;
        }
    }
    
    public virtual void FadeToTitle () {
    	// The fade is given the name GotoTitleMenu as a string, so that method must keep its name.
    	cameraFade.FadeTo(gameObject, "GotoTitleMenu", 0.2f);
    }
    
    public virtual void GotoTitleMenu () {
		mainMenu = false;
		
    	titleMenu.gameObject.SetActive(true);
    	// Undoes the AddBackFunction from GotoMainMenu, so the back key stops fading to the title
    	// while this menu is hidden.
    	InputManager.Instance().RemoveBackFunction(FadeToTitle);
    	cc.MoveToMenu(Menu.Title);
    	gameObject.SetActive(false);
    }
    
    public virtual void GotoMainMenu () {
		mainMenu = true;
		
    	InputManager.Instance().AddBackFunction(FadeToTitle);

    	// showDebug is on while this menu is shown and is switched off again when departing.
    	StaminaManager.Instance().showDebug = true;
    }
    
    public virtual void GameStart()
	{
		// When stamina is short, only a notification is shown and nothing else changes.
		if (!StaminaManager.Instance().StaminaCheck())
		{
            ObjectiveCompleteNotification.Instance().ShowNotification(Language.Get("Not Enough Stamina", "Stamina"));

			return;
		}

		StaminaManager.Instance().showDebug = false;
		
		ShipData curShip = shipBoard.GetCurShip();
		CatTeam team = curShip.team;
		// The chosen ship id is stored and saved before the ownership check below, so it is kept
		// even for a ship that is not bought.
		data.player.curShip = shipBoard.GetCurShip().id;
		data.Save();
		
        if(curShip.itemState != ItemState.Bought)
        {
            am.PlaySound(am.errorClip);
        }
        else
        {
            data.player.curShip = shipBoard.GetCurShip().id;
            // The equipped array is rebuilt with one entry per team slot, and each slot's
            // WeaponType value is used as an index into wm.weapons.
            wm.equipedWeapon = new Weapon[team.weapons.Length];
            
            for(int i = 0; i < team.weapons.Length; i++)
            {
                // One empty slot stops departure before stamina is spent, so the player can assign
                // the team and try again.
                if(team.weapons[i] == WeaponType.None)
                {
                    am.PlaySound(am.errorClip);
                    tips.ShowMenu("Before departure, you need to \nassign your cat team.");

                    return;
                }
                
                wm.equipedWeapon[i] = wm.weapons[(int)team.weapons[i]];
            }

			StaminaManager.Instance().DecreaseStamina();
			Stats.Analytics.LogEvent("Departure");
			
	        // block is switched on before the two-second slide that ends in GameManager's
	        // GameStart.
	        block.SetActive(true);
	        
	        am.PlaySound(am.depart);
            cameraFade.SlideTo(gm.gameObject, "GameStart", 2f);
	        // Leaving for a run removes the back handler and clears mainMenu, as GotoTitleMenu
	        // does.
	        InputManager.Instance().RemoveBackFunction(FadeToTitle);
			mainMenu = false;
		}
	}
    
    public virtual void UpdateText ()
    {
		mainMenu = true;
		
    	TextDistance.text = data.player.GetDistance().ToString("n0");
        TextTotalExp.text = data.player.GetCoins().ToString("n0");
        
        int currentRank = data.player.rank;
        
        if(currentRank > 0)
        {
        	// Shows progress inside the current rank band: with distance 1500, rank[0].point 1000,
        	// rank[1].point 3000 and rank 1, the text is "500/2000". data.player.rank must be a
        	// valid index into data.rank.
        	distancePointText.text = (data.player.GetDistance() - data.rank[currentRank - 1].point) + "/" + (data.rank[currentRank].point - data.rank[currentRank - 1].point);
        }
        else
        {
        	distancePointText.text = data.player.GetDistance() + "/" + data.rank[currentRank].point;
        }
    	
    	// The progress value is multiplied by 145 to give the bar's x scale, so 0.25 gives 36.25;
    	// the y scale is kept.
    	float barWidth = data.GetRankProgress(data.player.GetDistance())* 145;
    	expBar.scale = new Vector2(barWidth, expBar.scale.y);
        TextLevel.text = data.GetRankByPoints(data.player.GetDistance ()).ToString();
		
		TextTotalFish.text = data.player.GetFish().ToString("n0");
		
		//Check If Get Cat
		bool hasNewCat = false;
		
		// The search stops at the first weapon that is bought and still has newGet 1. When there
		// is none, the NEW label is hidden.
		for(int i = 0; i < wm.weapons.Length; i++)
		{
    		if(wm.weapons[i].itemState == ItemState.Bought && wm.weapons[i].newGet == 1)
    	    {
        		hasNewCat = true;
        		
        		break;
        	}
        }
        
        if(hasNewCat)
        {
            TextCatNew.gameObject.SetActive(true);
        }
        else
        {
            TextCatNew.gameObject.SetActive(false);
        }
    }
}
