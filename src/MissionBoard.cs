/*
 * Builds one MissionItem row per current mission from a prefab under this transform, then animates
 * their results in turn. CountResult resets every row first, then runs each row's count coroutine
 * to completion one after another. After that it updates level clear in the mission manager and
 * sets finished for callers that poll it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class MissionBoard : MonoBehaviour {
	
	public GameObject missionItemPrefab;
	public List<MissionItem> missionItemList;
	public bool showProgress;
	public bool finished;
	
	public virtual void UpdateMissionText (){
		
		MissionManager mm = MissionManager.Instance();
		if (missionItemList != null){
			for (int i=0; i<missionItemList.Count; i++)
			{
				// Old rows are destroyed before rebuilding, so a second call replaces the rows
				// rather than stacking them.
				Destroy(missionItemList[i].gameObject);
			}
		}
		
		if (mm.GetCurMissions() != null){
			missionItemList = new List<MissionItem>();
			for (int i=0; i<mm.GetCurMissions().Count; i++)
			{
				MissionItem mi = ((GameObject)Instantiate(missionItemPrefab)).GetComponent(typeof(MissionItem)) as MissionItem;
				mi.SetMissionText(mm.GetCurMissions()[i],showProgress,i);
				mi.transform.parent = transform;
				// Rows step down 115 units with progress shown and 90 without; e.g. row 2 sits at
				// -230 or -180.
				mi.transform.localPosition = new Vector3(0,showProgress ? i*-115 : i*-90,-0.01f);
				missionItemList.Add(mi);
			}
		}
	}
	
	public virtual IEnumerator CountResult (){
		
		finished = false;
		
		for (int i=0; i<missionItemList.Count; i++)
		{
			missionItemList[i].InitCount();
		}
		
		for (int i=0; i<missionItemList.Count; i++)
		{
			yield return StartCoroutine(missionItemList[i].CountMission());
		}
		MissionManager.Instance().UpdateLevelClear();
		finished = true;
	}

	public virtual void Main (){}
}
