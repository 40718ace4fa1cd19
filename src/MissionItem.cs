/*
 * A single mission row. SetMissionText fills the description, reward icon and text, grade frame
 * and progress from a MissionDetail, and keeps that detail for the later count. InitCount zeroes
 * the display of unfinished missions. CountMission then counts up to the stored progress with a
 * tick sound each frame, and if the mission cleared in this level it lights the grade, plays the
 * rank-up sound and swaps the reward for the clear marker. GetRewardText picks the reward icon
 * from the first matching key of a JSON reward string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Builtins;
using Boo.Lang.Runtime;
using UniParseJSON;

[System.Serializable]
public class MissionItem : MonoBehaviour {
	
	public exSpriteFont tDescription;
	public GameObject progressObj;
	public HPbar progressBar;
	public exSpriteFont tProgress;
	
	public exSpriteAnimation grade;
	public exSpriteAnimation rewardAnimation;
	public exSpriteFont tReward;
	
	public exSpriteAnimation rewardAnimation2;
	public exSpriteFont tReward2;
	private int stage;
	public float lerpValue;
	
	public GameObject clearObj;
	
	private MissionDetail detail;
	
	public virtual void InitCount (){
		// Missions that are already clear keep the state SetMissionText gave them.
		if (!detail.IsClear()){
			tProgress.text = string.Format("{0}/{1}",0, detail.goal);
			clearObj.SetActive(false);
			tReward.gameObject.SetActive(true);
			rewardAnimation.gameObject.SetActive(true);
			progressBar.SetValue(0);
		}
	}
	
	public virtual IEnumerator CountMission (){
		// Cleared or zero-progress missions have nothing to animate, so the row keeps its
		// InitCount state.
		if (detail.IsClear() || detail.progress == 0)
			yield break;
		
		clearObj.SetActive(false);
		tReward.gameObject.SetActive(true);
		rewardAnimation.gameObject.SetActive(true);
		
		float lerpValue = 0f;
		AudioManager am = AudioManager.Instance();
		while(lerpValue<1){
			//play sound
			lerpValue += TimerController.deltaTime;
			am.PlaySound(am.dong);
			tProgress.text = string.Format("{0}/{1}",Mathf.Floor(detail.progress*lerpValue),detail.goal);
			progressBar.SetValue(((float)detail.progress*lerpValue)/(float)detail.goal);
			yield return new WaitForEndOfFrame();
		}
		// Pinned to 1 because the last step can overshoot; e.g. progress 7 of goal 10 ends at
		// exactly 7/10 with the bar at 0.7.
		lerpValue = 1f;
		tProgress.text = string.Format("{0}/{1}",Mathf.Floor(detail.progress*lerpValue),detail.goal);
		progressBar.SetValue(((float)detail.progress*lerpValue)/(float)detail.goal);
		
		if (detail.IsClearInLevel()){
			((exSprite)grade.GetComponent(typeof(exSprite))).color = Color.white;
			
			am.PlaySFX(am.rankUp);
			iTween.ScaleFrom(rewardAnimation.gameObject,iTween.Hash("x",2,"y",2,"time",0.3f,"easeType", iTween.EaseType.spring));
			// The half-second pause lets the 0.3 s scale-from tween play before the reward is
			// hidden.
			yield return new WaitForSeconds(0.5f);

			tReward.gameObject.SetActive(false);
			rewardAnimation.gameObject.SetActive(false);
			
			tReward2.gameObject.SetActive(false);
			rewardAnimation2.gameObject.SetActive(false);
			
			clearObj.SetActive(true);
		}
	}
	
	public virtual void  SetMissionText (MissionDetail _detail,bool _showProgress,int _grade){
		detail = _detail;
		
		MissionManager mm = MissionManager.Instance();
		tDescription.text = mm.GetMissionDescription(_detail);
		
		tReward.text = GetRewardText(_detail);
		
		// The grade frame is the row index passed in by the board, and Pause holds that frame.
		grade.SetFrame("MissionGrade",_grade);
		grade.Pause();
		
		if (!_detail.IsClear()){
			((exSprite)grade.GetComponent(typeof(exSprite))).color = Color.black;
			clearObj.SetActive(false);
		}
		else{
			((exSprite)grade.GetComponent(typeof(exSprite))).color = Color.white;
			tReward.gameObject.SetActive(false);
			rewardAnimation.gameObject.SetActive(false);
			clearObj.SetActive(true);
		}
		
		progressObj.SetActive(_showProgress);
		
		// A mission cleared in this level shows goal/goal and a full bar whatever the stored
		// progress.
		if (_detail.IsClearInLevel()){
			tProgress.text = string.Format("{0}/{1}",_detail.goal,_detail.goal);
			progressBar.SetValue(1);
		}
		else{
			tProgress.text = string.Format("{0}/{1}",_detail.progress,_detail.goal);
			// Float division keeps the fraction; e.g. 3 of 4 gives 0.75 rather than integer 0.
			progressBar.SetValue((float)_detail.progress/(float)_detail.goal);
		}
	}
	
	public virtual string GetRewardText (MissionDetail _detail){
		string reward = _detail.reward;
		
		Hashtable r = null;
		// An empty reward gives empty text and leaves the icons untouched.
		if (reward != string.Empty){
			
			r = JSONHelper.JsonDecode(reward) as Hashtable;
			
			
			// Keys are checked in a fixed order and the first one found wins, so a reward with
			// both exp and coins shows exp.
			if (r.ContainsKey("exp")){
				//reward exp
				rewardAnimation.SetFrame("RewardIcon",3);
				rewardAnimation.transform.localScale = new Vector3(1,1,1);
				rewardAnimation2.gameObject.SetActive(false);
				tReward2.gameObject.SetActive(false);
				
				// The value is printed as stored in the decoded table, prefixed by x.
				return string.Format("x{0}",r["exp"]);
			}
			if (r.ContainsKey("coins")){
				rewardAnimation.SetFrame("RewardIcon",0);
				rewardAnimation.transform.localScale = new Vector3(1,1,1);
				rewardAnimation2.gameObject.SetActive(false);
				tReward2.gameObject.SetActive(false);
				
				return string.Format("x{0}",r["coins"]);
			}
			if (r.ContainsKey("fish")){
				rewardAnimation.SetFrame("RewardIcon",1);
				rewardAnimation.transform.localScale = new Vector3(1,1,1);
				rewardAnimation2.gameObject.SetActive(false);
				tReward2.gameObject.SetActive(false);
				
				return string.Format("x{0}",r["fish"]);
			}
			if (r.ContainsKey("cookies")){
				rewardAnimation.SetFrame("RewardIcon",2);
				rewardAnimation.transform.localScale = new Vector3(1,1,1);
				rewardAnimation2.gameObject.SetActive(false);
				tReward2.gameObject.SetActive(false);
				
				return string.Format("x{0}",r["cookies"]);
			}
			
			if (r.ContainsKey("catitem")){
				
				// Item rewards use half-scale icons and always show a count of one.
				rewardAnimation.transform.localScale = new Vector3(0.5f,0.5f,1);
				object catitemObj = r["catitem"];
				
				// An item id not listed here leaves the previous frame in place.
				if (object.Equals(catitemObj, "ITEM_302"))
					rewardAnimation.SetFrame("RewardIcon",9);
				else if (object.Equals(catitemObj, "ITEM_304"))
					rewardAnimation.SetFrame("RewardIcon",10);
				else if (object.Equals(catitemObj, "ITEM_301"))
					rewardAnimation.SetFrame("RewardIcon",11);
				else if (object.Equals(catitemObj, "ITEM_308"))
					rewardAnimation.SetFrame("RewardIcon",12);
				else if (object.Equals(catitemObj, "ITEM_305"))
					rewardAnimation.SetFrame("RewardIcon",13);
				else if (object.Equals(catitemObj, "ITEM_306"))
					rewardAnimation.SetFrame("RewardIcon",14);
				else if (object.Equals(catitemObj, "ITEM_303"))
					rewardAnimation.SetFrame("RewardIcon",15);
				
				
				// The second icon and count appear only for an item reward that also has a ship
				// item.
				if (r.ContainsKey("shipitem")){
					rewardAnimation2.gameObject.SetActive(true);
					rewardAnimation2.transform.localScale = new Vector3(0.5f,0.5f,1);
					tReward2.gameObject.SetActive(true);
					//if got a ship item
					
					tReward2.text = string.Format("x{0}","1");
					object shipitemObj = r["shipitem"];
					if (object.Equals(shipitemObj, "ITEM_200")) 
						rewardAnimation2.SetFrame("RewardIcon",4);
					else if (object.Equals(shipitemObj, "ITEM_201"))
						rewardAnimation2.SetFrame("RewardIcon",5);
					else if (object.Equals(shipitemObj, "ITEM_202"))
						rewardAnimation2.SetFrame("RewardIcon",6);
					else if (object.Equals(shipitemObj, "ITEM_203"))
						rewardAnimation2.SetFrame("RewardIcon",7);
					else if (object.Equals(shipitemObj, "ITEM_204"))
						rewardAnimation2.SetFrame("RewardIcon",8);
				}
				
				return string.Format("x{0}","1");
			}
			
			return string.Empty;
		}
		else
			return string.Empty;
	}
	
	public virtual void Main (){}
}
