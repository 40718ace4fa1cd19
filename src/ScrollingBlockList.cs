using System;
using UnityEngine;

/// <summary>
/// A list of pages side by side, blockSize apart: a swipe turns one page and the list settles on
/// it, then afterSetIndexFunc runs.
/// </summary>
[Serializable]
public class ScrollingBlockList : ScrollingList {
	public int blockNum = 1;
	public float blockSize = 960;
	public Action afterSetIndexFunc;
	
	[HideInInspector]
	public int index;
	
	float startX;
	
	public override void Start () {
		base.Start();
		UpdateSize(blockSize * (blockNum - 1));
	}
	
	public override void OnMouseDown () {
		base.OnMouseDown();
		startX = target.localPosition.x;
	}
	
	/// <summary>
	/// A drag of a tenth of a page turns the page; a shorter one springs back.
	/// </summary>
	public override void EndScrolling () {
		float moved = target.localPosition.x - startX;
		int newIndex = index;
		
		if(moved < -blockSize * 0.1f)
			newIndex++;
		else if(moved > blockSize * 0.1f)
			newIndex--;
		
		MoveToIndex(newIndex);
		
		if(afterSetIndexFunc != null)
			afterSetIndexFunc();
	}
	
	public virtual void SetIndex (int _index) {
		index = Mathf.Clamp(_index, 0, blockNum - 1);
		target.localPosition = new Vector3(-index * blockSize, target.localPosition.y, target.localPosition.z);
	}
	
	public virtual void MoveToIndex (int _index) {
		index = Mathf.Clamp(_index, 0, blockNum - 1);
		iTween.MoveTo(target.gameObject, iTween.Hash("islocal", true, "x", -index * blockSize, "time", 0.3f, "easetype", iTween.EaseType.easeOutQuad));
	}
	
	public virtual int GetIndex () {
		return index;
	}
}
