using UnityEngine;

/// <summary>
/// The cat team of the ready panel, one TeamSlot per place. Tapping a slot opens the select bar of
/// owned cats, unless the stage fixes the team (SetLock). A picked cat is saved in the current
/// ship's team.
/// </summary>
public class CatTeamBar : MonoBehaviour
{
	public CatSelectBar catSelectBar;
	public CatTeam catTeam;
	public TeamSlot[] teamSlots = new TeamSlot[0];
	
	bool locked;
	
	public virtual void Awake ()
	{
		catSelectBar.gameObject.SetActive(false);
	}
	
	public virtual void SetLock (bool _locked)
	{
		locked = _locked;
	}
	
	public virtual void UpdateTeam (CatTeam team)
	{
		catTeam = team;
		
		if(catSelectBar.gameObject.activeSelf)
			catSelectBar.Hide();
		
		if(teamSlots.Length != team.weapons.Length)
		{
			foreach(TeamSlot slot in teamSlots)
				Destroy(slot.gameObject);
			
			teamSlots = new TeamSlot[team.weapons.Length];
			for(int i = 0; i < teamSlots.Length; i++)
				teamSlots[i] = TeamSlot.Create(this, i);
		}
		
		for(int i = 0; i < teamSlots.Length; i++)
			teamSlots[i].SetWeapon(team.weapons[i]);
	}
	
	public virtual void TapSlot (int index)
	{
		if(locked)
		{
			AudioManager am = AudioManager.Instance();
			am.PlaySound(am.errorClip);
			return;
		}
		
		catSelectBar.Show(this, index);
	}
	
	// A cat already in the team trades places with the one it replaces.
	public virtual void SetCat (int index, WeaponType weapon)
	{
		int other = System.Array.IndexOf(catTeam.weapons, weapon);
		if(other >= 0)
			catTeam.weapons[other] = catTeam.weapons[index];
		catTeam.weapons[index] = weapon;
		
		// A cat put into the team is no longer new.
		WeaponManager.Instance().weapons[(int)weapon].newGet = 0;
		
		Database data = Database.Instance();
		data.GetCurShip().team = catTeam;
		data.Save();
		
		UpdateTeam(catTeam);
	}
}
