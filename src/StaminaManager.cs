using UnityEngine;

/// <summary>
/// Stamina (Database.player.stamina): one is spent per departure, and one comes back every
/// recoverTime seconds up to maxStamina.
/// </summary>
public class StaminaManager : MonoBehaviour
{
	static StaminaManager instance;
	
	public int maxStamina = 5;
	public float recoverTime = 600;
	// Logs stamina changes while set.
	public bool showDebug;
	
	public static StaminaManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(StaminaManager)) as StaminaManager;
		return instance;
	}
	
	public virtual bool StaminaCheck ()
	{
		Recover();
		return Database.Instance().player.stamina > 0;
	}
	
	public virtual void DecreaseStamina ()
	{
		Player player = Database.Instance().player;
		Recover();
		
		// Recovery counts from the first stamina spent below the full amount.
		if(player.stamina >= maxStamina)
			player.staminaTime = Database.GetTimeSeconds();
		
		player.stamina--;
		Database.Instance().Save();
		
		if(showDebug)
			Debug.Log("Stamina: " + player.stamina);
	}
	
	public virtual void Recover ()
	{
		Player player = Database.Instance().player;
		
		if(player.stamina >= maxStamina)
			return;
		
		int times = (int)((Database.GetTimeSeconds() - player.staminaTime) / recoverTime);
		if(times > 0)
		{
			player.stamina = Mathf.Min(maxStamina, player.stamina + times);
			player.staminaTime += (long)(times * recoverTime);
		}
	}
}
