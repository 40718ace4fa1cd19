/*
 * Shows the current stage's name, coin and exp bonus and preview sprite, built on Start and
 * rebuilt on a language change so the localized text follows.
 */
using System;
using UnityEngine;

[Serializable]
public class MapPreview : MonoBehaviour
{
	public exSpriteFont tName;
	public exSpriteFont tCoins;
	public exSpriteFont tExp;
	public exSprite preview;
	
	public virtual void Start ()
	{
		UpdatePreview ();
	}
	
	public virtual void UpdatePreview ()
	{
		Database data = Database.Instance ();
		int stageIndex = data.GetCurStageIndex();
		Level level = data.GetStage(stageIndex);
		
		string requireLevel = string.Format("LV.{0}", level.requireLevel);
		// A factor of 2.0 gives 1.0, which P0 shows as a hundred percent.
		float coinsRate = level.coinsFactor - 1;
		float expRate = level.expFactor - 1;
		
		tCoins.text = string.Format(Language.Get("CoinsFactor", "Tip"), coinsRate.ToString("P0"));
		tExp.text = string.Format(Language.Get("ExpFactor", "Tip"), expRate.ToString("P0"));
		
		tName.text = Language.Get(string.Format("Level{0}_Name", stageIndex), "Level");

		int index = stageIndex;
		
		// The stage index is clamped into the preview array, so with 5 previews stage 7 uses the
		// last one, index 4.
		index = Mathf.Clamp (index, 0, EnemyManager.Instance ().levelPreview.Length - 1);
		
		exSprite previewSprite = EnemyManager.Instance().levelPreview [index];
		
		preview.SetSprite (previewSprite.atlas, previewSprite.index, true);
	}
	
	public virtual void ChangedLanguage (LanguageCode _code)
	{
		UpdatePreview ();
	}
	
	public virtual void Main() {}
}
