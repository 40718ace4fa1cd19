/*
 * Handles HUD parts for chests and armor: the chest counter starts hidden, each added chest is
 * spawned at the given enemy's position and handed the counter's transform, and the armor bar is
 * shown or hidden from a clamped fraction. If a chest is still present when another arrives, it is
 * destroyed and the counter refreshed from the chest manager's count first.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class InGameUI : MonoBehaviour
{
	public exSpriteFont chestNumText;

	public GameObject chestPrefab;

	private GameObject chestGameObject;

	public HPbar armorBar;

	public GameObject armorBarGameObject;

	public virtual void Start()
	{
		chestNumText.gameObject.SetActive(false);
	}

	public virtual void Update()
	{
	}

	public virtual void OnGameStart()
	{
		chestNumText.gameObject.SetActive(false);
	}

	public virtual void OnGameOver()
	{
	}

	public virtual void OnChestAdd(Transform _enemyTransform)
	{
		if (chestGameObject != null)
		{
			UnityEngine.Object.Destroy(chestGameObject);
			SetChestNum();
		}
		Vector3 chestPos = _enemyTransform.position;
		chestPos.z = chestPos.z - 100f;
		chestGameObject = (GameObject)UnityEngine.Object.Instantiate(chestPrefab, chestPos, Quaternion.identity);
		if (!(chestGameObject == null))
		{
			DropChestAnimHandler dropChestAnimHandler = chestGameObject.GetComponent(typeof(DropChestAnimHandler)) as DropChestAnimHandler;
			if (!(dropChestAnimHandler == null))
			{
				dropChestAnimHandler.SetTextTransform(chestNumText.transform);
			}
		}
	}

	public virtual void SetArmorValue(float _value)
	{
		// For example, 1.4 becomes 1 and fills the bar, while -0.2 becomes 0 and hides it.
		_value = Mathf.Clamp(_value, 0f, 1f);
		if (_value <= 0.0)
		{
			armorBarGameObject.SetActive(false);
			return;
		}
		armorBarGameObject.SetActive(true);
		armorBar.SetValue(_value);
	}

	private void SetChestNum()
	{
		int chestNum = ChestManager.Instance().GetLength();
		if (chestGameObject != null)
		{
			UnityEngine.Object.Destroy(chestGameObject);
		}
		// With three chests the counter punches in scale and reads "x3"; with none it is hidden.
		if (chestNum == 0)
		{
			chestNumText.gameObject.SetActive(false);
			return;
		}
		iTween.PunchScale(chestNumText.gameObject, new Vector3(1.1f, 1.1f, 1f), 1f);
		chestNumText.gameObject.SetActive(true);
		chestNumText.text = RuntimeServices.op_Addition("x", chestNum.ToString());
	}
}
