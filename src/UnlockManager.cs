/*
 * Holds the unlock actions for cats and ships and the rank-up reward. Instance finds and caches
 * the scene object on first use. Awake caches the Database and managers, and Start raises the
 * player's distance to 1000000 when test is set. Each Rank method marks one fixed cat as bought.
 */
using UnityEngine;

public class UnlockManager : MonoBehaviour
{
	static UnlockManager		instance;
	Database					data;
	WeaponManager				wm;
    ScoreManager                sm;
	public CatsMenu				cm;
	
	public bool					test;
	
	public static UnlockManager Instance() {	
	
		// FindObjectOfType returns null when no UnlockManager exists, so the search repeats on
		// later calls until one is found.
		if(instance == null)
		{
			instance = FindObjectOfType(typeof(UnlockManager)) as UnlockManager;
		}
		
		return instance;
	}
	
	public virtual void Awake ()
	{
        data = Database.Instance();
        wm = WeaponManager.Instance();
        sm = ScoreManager.Instance();
	}
	
	public virtual void Start ()
	{
		if(test)
		UnlockAll();
	}
    
    public virtual void SetRankUpFunc ()
    {
        // Every rank's callback is GetFish, so each rank gives the same one-fish reward.
        for(int i = 0; i < data.rank.Length; i++)    data.rank[i].func = GetFish;
    }
    
    public virtual void UnlockAll()
    {
        data.player.SetDistance(1000000);
    }
    
    public virtual void GetFish()
    {
        data.player.AddFish(1);
        // fishGet counts fish granted by this method, separately from the spendable total.
        data.player.fishGet = data.player.fishGet + 1;
    }
    
    public virtual void Rank1()
    {
        if(Stats.Analytics.DEBUG)    Debug.Log("unlock");
        BuyCatCard(WeaponType.Funnel);
    }
    
     public virtual void Rank2()
    {
        BuyCatCard(WeaponType.BarrageLauncher);
    }
    
     public virtual void Rank3()
    {
        BuyCatCard(WeaponType.BeamGun);
    }
    
    public virtual void Rank4()
    {
        BuyCatCard(WeaponType.FrozenGun);
    }
    
    public virtual void Rank5()
    {
        BuyCatCard(WeaponType.LaserGun);
    }
    
    public virtual void Rank6()
    {
        BuyCatCard(WeaponType.FireGun);
    }
    
	public virtual void ShowCatCard(WeaponType _weapon)
	{
		// Only sets Locked and does not notify CatsMenu, unlike UnlockCatCard and BuyCatCard.
		wm.weapons[(int)_weapon].itemState = ItemState.Locked;
	}
	
    public virtual void UnlockCatCard(WeaponType _weapon)
    {
        wm.weapons[(int)_weapon].itemState = ItemState.OnSale;
        
        cm.UnlockCat(_weapon);
    }
	
    public virtual void BuyCatCard(WeaponType _weapon)
    {
        wm.weapons[(int)_weapon].itemState = ItemState.Bought;
        
        cm.UnlockCat(_weapon);
    }
    
    public virtual void UnloackShip(int _id)
    {
        ShipData ship = data.GetShipByID(_id);
        ship.itemState = ItemState.OnSale;
    }
}
