using UnityEngine;

/// <summary>
/// The result screen's talking cat (character) and its speech box (db).
/// </summary>
public class DialogManager : MonoBehaviour
{
	public CatCharacter character;
	public DialogBox db;
	// Number of tips: "ResultTip0" .. "ResultTip<tipCount-1>" in the "CatTalk" sheet.
	public int tipCount = 5;
	
	public virtual void Awake ()
	{
		character.gameObject.SetActive(false);
		db.gameObject.SetActive(false);
	}
	
	public virtual void RandomResultTip ()
	{
		string tip = Language.Get("ResultTip" + Random.Range(0, tipCount), "CatTalk");
		character.ShowCharacter();
		db.ShowDialog();
		StartCoroutine(db.SetDialog(tip, Language.Get("OK", "Menu"), gameObject, "CloseTip"));
	}
	
	public virtual void CloseTip ()
	{
		StartCoroutine(character.HideCharacter());
		StartCoroutine(db.HideDialog());
	}
}
