using System;
using UnityEngine;

/// <summary>
/// The run's figures: distance (km), score, coins, the chain of kills and the damage dealt by each
/// HurtType; shows them in game and saves the run into the player's data.
/// </summary>
public class ScoreManager : MonoBehaviour
{
	static ScoreManager instance;
	
	public exSpriteFont distanceText;
	public exSpriteFont scoreText;
	public exSpriteFont coinsText;
	public exSpriteFont chainText;
	
	[HideInInspector] public float distance;
	[HideInInspector] public int score;
	[HideInInspector] public int coins;
	[HideInInspector] public int chain;
	[HideInInspector] public float[] damages = new float[Enum.GetValues(typeof(HurtType)).Length];
	
	public static ScoreManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(ScoreManager)) as ScoreManager;
		return instance;
	}
	
	public virtual void ResetScore ()
	{
		distance = 0;
		score = 0;
		coins = 0;
		chain = 0;
		damages = new float[Enum.GetValues(typeof(HurtType)).Length];
		UpdateText();
	}
	
	public virtual void SetDistance (float _distance)
	{
		distance = _distance;
		distanceText.text = string.Format("{0:n0} km", (int)distance);
	}
	
	public virtual float GetDistance ()
	{
		return distance;
	}
	
	public virtual int GetScore ()
	{
		return score;
	}
	
	public virtual int GetTotalCoins ()
	{
		return coins;
	}
	
	public virtual void AddScore (int _score)
	{
		score += _score;
		UpdateText();
	}
	
	public virtual void AddCoins (int _coins)
	{
		coins += _coins;
		UpdateText();
	}
	
	public virtual void AddChain ()
	{
		chain++;
		UpdateText();
	}
	
	public virtual void ResetChain ()
	{
		chain = 0;
		UpdateText();
	}
	
	public virtual void Damage (float _damage, HurtType _type)
	{
		damages[(int)_type] += _damage;
	}
	
	public virtual void UpdateText ()
	{
		distanceText.text = string.Format("{0:n0} km", (int)distance);
		scoreText.text = score.ToString("n0");
		coinsText.text = coins.ToString("n0");
		// The chain shows from the second kill in a row.
		chainText.text = chain > 1 ? string.Format("x{0}", chain) : string.Empty;
	}
	
	/// <summary>
	/// The run's coins go to the player, its distance to the player's total (ranks follow it).
	/// </summary>
	public virtual void Save ()
	{
		Database data = Database.Instance();
		data.player.AddCoins(GetTotalCoins());
		data.player.SetDistance(data.player.GetDistance() + (int)distance);
		data.Save();
	}
}
