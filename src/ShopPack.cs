using UnityEngine;
using Prime31;

/// <summary>
/// A pack of coins and fish in the shop menu. Its button asks the store; ShopMenu calls Bought
/// when the store answers paid.
/// </summary>
public class ShopPack : MonoBehaviour
{
	public string product;
	public exSpriteFont textMoney;
	public CustomButton buyBtn;
	public int coins;
	public int fish;
	
	public virtual void Start ()
	{
		buyBtn.releaseFunc = Buy;
	}
	
	public virtual void Buy ()
	{
		// The shop can sell only after the store has answered its inventory query.
		if (!MenuSystem.Instance().shopPanel.canBuy)
		{
			AudioManager am = AudioManager.Instance();
			am.PlaySound(am.errorClip);
			return;
		}
		GoogleIAB.purchaseProduct(product);
	}
	
	public virtual void Bought ()
	{
		Database data = Database.Instance();
		data.AddCoins(coins);
		data.AddFish(fish);
		
		AudioManager am = AudioManager.Instance();
		am.PlaySound(am.upgradeClip);
	}
}
