using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of page dots under a paged list; the dot of the page shown is lit.
/// </summary>
public class UIPage : MonoBehaviour {
	public float space = 30;
	public Color onColor = Color.white;
	public Color offColor = Color.gray;
	
	[HideInInspector]
	public int pageCount;
	[HideInInspector]
	public int index;
	
	List<exSprite> dots = new List<exSprite>();
	
	/// <summary>
	/// Makes one dot per page, centred on this object.
	/// </summary>
	public virtual void Init (int _pageCount) {
		pageCount = _pageCount;
		
		while(dots.Count < pageCount)
		{
			GameObject dot = new GameObject("page" + dots.Count);
			dot.transform.parent = transform;
			dots.Add(dot.AddComponent(typeof(exSprite)) as exSprite);
		}
		
		for(int i = 0; i < dots.Count; i++)
		{
			dots[i].gameObject.SetActive(i < pageCount);
			dots[i].transform.localPosition = new Vector3((i - (pageCount - 1) * 0.5f) * space, 0, 0);
		}
		
		SetIndex(index);
	}
	
	public virtual void SetIndex (int _index) {
		index = Mathf.Clamp(_index, 0, Mathf.Max(pageCount - 1, 0));
		
		for(int i = 0; i < dots.Count; i++)
			dots[i].color = i == index ? onColor : offColor;
	}
}
