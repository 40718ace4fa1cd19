using UnityEngine;

/// <summary>
/// The cats of the cats menu, one CatInfo per cat (index = (int)WeaponType), 220 apart under the
/// catsList of the CatsMenuController on the same object. The list follows the finger while the
/// controller is held; the controller stops it (SetMoveState(false)) and settles it on a cat.
/// </summary>
public class CatMenuSlotList : MonoBehaviour
{
	public CatInfo[] catsInfoList = new CatInfo[0];
	
	[HideInInspector] public CatsMenuController controller;
	bool moveState;
	float lastX;
	
	// Builds the entries on first use, then redraws each cat's state.
	public virtual void UpdateList ()
	{
		// The controller that swipes the list sits on this object, its catsList under it.
		controller = (CatsMenuController)GetComponent(typeof(CatsMenuController));
		if(controller == null)
			controller = gameObject.AddComponent<CatsMenuController>();
		if(controller.catsList == null)
		{
			controller.catsList = new GameObject("catsList");
			controller.catsList.transform.parent = transform;
		}
		controller.catsMenuSlotList = this;
		
		WeaponManager wm = WeaponManager.Instance();
		if(catsInfoList.Length == 0)
		{
			catsInfoList = new CatInfo[wm.weapons.Length];
			for(int i = 0; i < catsInfoList.Length; i++)
				catsInfoList[i] = CatInfo.Create(controller.catsList.transform, (WeaponType)i, i * 220);
		}
		
		foreach(CatInfo info in catsInfoList)
			info.UpdateInfo();
	}
	
	public virtual void SetMoveState (bool state)
	{
		moveState = state;
	}
	
	public virtual void Update ()
	{
		if(controller == null)
			return;
		
		float x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
		
		if(!moveState && controller.stage == 1 && Input.GetMouseButton(0))
		{
			SetMoveState(true);
			lastX = x;
		}
		
		if(moveState)
		{
			Transform list = controller.catsList.transform;
			list.localPosition = new Vector3(list.localPosition.x + x - lastX, list.localPosition.y, list.localPosition.z);
			lastX = x;
		}
	}
}
