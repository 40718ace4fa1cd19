/*
 * Shows one of several rank objects. SetRank clamps the rank to the last index and activates only
 * that object. RenewRank scales it from 5 down to 1 over half a second, then calls RenewFinish,
 * which plays the rank-up sound.
 */
using UnityEngine;

[System.Serializable]
public class RankBand : MonoBehaviour
{
	public GameObject[] rankObj;
	public int rank;
	public exSpriteFont textRank;
	
	
	
	public virtual void SetRank (int _rank)
	{	
		rank = _rank;
		// E.g. rank 7 with four objects shows index 3.
		if (rank >= rankObj.Length)
			rank = rankObj.Length-1;
		
		for(int j=0; j<rankObj.Length;j++){ 
			rankObj[j].SetActive(false);
		}
		rankObj[rank].SetActive(true);
	}
	
	public virtual void UpdateRank ()
	{
		MissionManager mm = MissionManager.Instance();
	}
	
	
	public virtual void RenewRank ()
	{
		rankObj[rank].SetActive(true);
		Vector3 scale = rankObj[rank].transform.localScale;
		scale.x = 5;
		scale.y = 5;
		rankObj[rank].transform.localScale = scale;
		iTween.ScaleTo(rankObj[rank],iTween.Hash(
			"x",1,
			"y",1,
			"time",0.5f,
			"easetype",iTween.EaseType.easeInQuad,
			"oncompletetarget",gameObject,
			"oncomplete","RenewFinish"));
	}
	
	public virtual void RenewFinish ()
	{
		UpdateRank();
		
		AudioManager am = AudioManager.Instance();
		am.PlaySFX(am.rankUp);
	}
	public virtual void Main (){}
}
