using UnityEngine;

/// <summary>
/// The hub's background art; its stones show only behind some menus.
/// </summary>
public class MenuBackground : MonoBehaviour
{
	public GameObject stones;
	
	public virtual void SetStonesActive (bool _active)
	{
		stones.SetActive(_active);
	}
}
