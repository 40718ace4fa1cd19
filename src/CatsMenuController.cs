/*
 * Turns a horizontal swipe over the cat menu into a step to the nearest bought cat. Tap stores the
 * press position and release sets releaseTap. The next Update compares the drag with MOVELIMIT,
 * moves curIndex, then calls UpdateList to clamp it, show that cat's upgrade and slide catsList.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class CatsMenuController : CustomButton {
	public GameObject catsList;
	public Vector3 touchPos;
	public float MOVELIMIT = 30;
	public bool releaseTap;
	public CatMenuSlotList catsMenuSlotList;
	public int curIndex;

	public override void Start (){
		touchPos = Vector3.one;
		releaseTap = false;
		releaseFunc = delegate { ReleaseTap(); };
		// The slot list is taken from catsList's parent, so that parent must carry a
		// CatMenuSlotList.
		catsMenuSlotList = (CatMenuSlotList)catsList.transform.parent.GetComponent(typeof(CatMenuSlotList));
		curIndex = 0;
	}

	public override void Update (){
		base.Update ();
		if (releaseTap) {
			catsMenuSlotList.SetMoveState (false);
			Vector3 begin = Camera.main.ScreenToWorldPoint (new Vector3 (touchPos.x, touchPos.y, Camera.main.nearClipPlane));
			Vector3 end = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
			// Only x is compared: a rightward drag is positive and moves to lower indexes.
			float distance = end.x - begin.x;
			if (Mathf.Abs (distance) <= MOVELIMIT) {

			} else if (distance >= 0) {
				// Steps down until a bought cat is found; if none is, it stops at index 0 anyway.
				for(int i = curIndex; i > 0; i--){
					curIndex--;
					if(catsMenuSlotList.catsInfoList[curIndex].HasBought()){
						break;
					}
				}
				UpdateList ();
			} else {
				for(int i = curIndex; i < catsMenuSlotList.catsInfoList.Length - 1; i++){
					curIndex++;
					if(catsMenuSlotList.catsInfoList[curIndex].HasBought()){
						break;
					}
				}
				UpdateList ();
			}
			releaseTap = false;
		}
	}
	
	public virtual bool IsSwithCatInCatMenuController (){
		return releaseTap;
	}
	
	public override void ReleaseTap(){
		releaseTap = true;
	}
	
	public override void Tap(){
		base.Tap ();
		touchPos = Input.mousePosition;
	}
	
	public virtual void UpdateList(){
		Vector3 localPos = catsList.transform.localPosition;
		if (curIndex < 0) {
			curIndex = 0;
		}
		if (curIndex > 14) {
			curIndex = 14;
		}
		Debug.Log ("curIndex: " + curIndex);
		Debug.Log ("catsMenuSlotList: " + catsMenuSlotList);
		Debug.Log ("catsMenuSlotList.catsInfoList[curIndex]: " + catsMenuSlotList.catsInfoList[curIndex]);
		catsMenuSlotList.catsInfoList [curIndex].ShowUpgrade ();
		// Each index shifts the list 220 left from 200, so index 3 gives -460; index 9 and above
		// stay at -1780, index 9's own position.
		if (curIndex <= 8) {
			localPos.x = 200 - curIndex * 220;
			catsList.transform.localPosition = localPos;
		} else {
			localPos.x = -1780;
			catsList.transform.localPosition = localPos;
		}
	}
}
