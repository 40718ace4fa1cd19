using UnityEngine;

/// <summary>
/// The bar with the player's coins and fish; its coins button opens the coins panel.
/// </summary>
public class InfoMenu : MonoBehaviour
{
	public exSpriteFont textCoins;
	public exSpriteFont textFish;
	public CustomButton coinsBtn;
	public CoinsPanel coinsPanel;
	
	public virtual void Start ()
	{
		coinsBtn.releaseFunc = coinsPanel.ShowMenu;
	}
	
	// Refreshed every frame, since rewards and spends come from many menus.
	public virtual void Update ()
	{
		UpdateText();
	}
	
	public virtual void UpdateText ()
	{
		Database data = Database.Instance();
		textCoins.text = data.player.GetCoins().ToString("n0");
		textFish.text = data.player.GetFish().ToString();
	}
}
