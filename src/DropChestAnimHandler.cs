using UnityEngine;

/// <summary>
/// The chest a boss drops: it flies to the chest counter, which then counts it
/// (InGameUI.SetChestNum, which also removes the chest).
/// </summary>
public class DropChestAnimHandler : MonoBehaviour
{
	public float time = 1;
	
	public virtual void SetTextTransform (Transform _t)
	{
		gameObject.SetActive(true);
		iTween.MoveTo(gameObject, iTween.Hash("x", _t.position.x, "y", _t.position.y, "time", time, "oncomplete", "Arrived"));
	}
	
	public virtual void Arrived ()
	{
		MenuSystem.Instance().inGameUI.SendMessage("SetChestNum");
	}
}
