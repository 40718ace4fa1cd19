/*
 * A horizontal level picker built on a scrolling list. It collects MapLevel children, scrolls so
 * the database's current stage is centred, and after each scroll snaps to the level nearest world
 * x = 0. The select button stores the centred level as the current stage if it is unlocked, or
 * plays an error sound. Downloaded level data is decoded into the enemy manager's level table and
 * saved, with uploads and downloads reported in a text log.
 */
using UnityEngine;

[System.Serializable]
public class MapSelect : ScrollingList {
	
	public MapLevel[] mapLevels;
	public LevelDetailPanel detailPanel;
	public int curIndex;
	public Hover arrow;
	public CustomButton uploadBtn;
	public CustomButton downloadBtn;
	public exSpriteFont tLog;
	public CustomButton selectBtn;
	
	public override void  Reset (){
		// Fills mapLevels in GetComponentsInChildren order, and curIndex and the snapping both
		// index into that order.
		Object[] o = GetComponentsInChildren(typeof(MapLevel));
		
		mapLevels = new MapLevel[o.Length];
		for (int i=0;i<o.Length;i++)
			mapLevels[i] =  o[i] as MapLevel;
	}
	
	public override void  Start (){
		base.Start();
		// The scroll extent runs to the last array entry's world x plus 1000.
		UpdateSize(mapLevels[mapLevels.Length-1].transform.position.x+1000);
		releaseFunc = EndScrolling;
		GetLevel();

		selectBtn.releaseFunc = SelectLevel;
	}
	
	public virtual Level GetSelectedLevel (){
		return mapLevels[curIndex].levelInfo;
	}
	
	public virtual void  GetLevel (){
		bool isCurStageChanged = false;
		for (int i=0; i<mapLevels.Length; i++)
		{
			if (mapLevels[i].GetStageIndex()== Database.Instance().GetCurStageIndex()){
				curIndex = i;
				// Negating the level's local x moves the target so that this level lands at the
				// list's origin. If several levels match, the last one wins.
				float curPosX = -mapLevels[curIndex].transform.localPosition.x;
				
				Vector3 curPos = target.transform.localPosition;
				curPos.x = curPosX;
				target.transform.localPosition = curPos;
				isCurStageChanged = true;
			}
		}
		
		if (!isCurStageChanged){
			// If no level matches the stored stage, the list falls back to the first level.
			curIndex = 0;
			float curPosX = -mapLevels[curIndex].transform.localPosition.x;
			
			Vector3 curPos = target.transform.localPosition;
			curPos.x = curPosX;
			target.transform.localPosition = curPos;
		}
	}
	
	public override void  EndScrolling (){
		int closestIndex = 0;
		for (int i=0; i<mapLevels.Length; i++)
		{
			// Nearness is the magnitude of world x, which is the distance from x = 0. Ties keep
			// the lower index.
			if (Mathf.Abs(mapLevels[i].transform.position.x) < Mathf.Abs(mapLevels[closestIndex].transform.position.x))
				closestIndex = i;
		}
		
		// The same level just tweens back into place over 0.1 s in silence. A different level also
		// becomes current and plays the menu sound.
		if (closestIndex == curIndex)
		{
			iTween.MoveTo(target.gameObject,iTween.Hash(
				"islocal",true,
				"x",-mapLevels[curIndex].transform.localPosition.x,
				"time",0.1f,
				"easetype",iTween.EaseType.easeOutQuad));
		}
		else
		{
			curIndex = closestIndex;
			iTween.MoveTo(target.gameObject,iTween.Hash(
				"islocal",true,
				"x",-mapLevels[curIndex].transform.localPosition.x,
				"time",0.1f,
				"easetype",iTween.EaseType.easeOutQuad));
			
			AudioManager am = AudioManager.Instance();
			am.PlaySound(am.menuPush);
		}
	}
	
	public virtual void  SelectLevel (){
		AudioManager am = AudioManager.Instance();
		arrow.transform.position = mapLevels[curIndex].transform.position+new Vector3(0,180,-10);
		arrow.initPos = mapLevels[curIndex].transform.position+new Vector3(0,180,-10);
		
		
		if (mapLevels[curIndex].IsLevelUnlock()){
			Database.Instance().SetCurStage(mapLevels[curIndex].GetStageIndex());
			Database.Instance().Save();
		}
		else
		{
			am.PlaySound(am.errorClip);
		}
	}
	
	public virtual void  ShowLog (string _text){
		tLog.text = _text + "\n";
	}
	
	public virtual void  GetLevelData (int _levelIndex,string _data){
		XmlSaver xs = new XmlSaver();
		string decodeData = XmlSaver.Decrypt(_data);
		Level lvTmp = XmlSaver.DeserializeObject(decodeData,typeof(Level)) as Level;
		Debug.Log(lvTmp.name);
		
		EnemyManager.Instance().levels[_levelIndex] = lvTmp;
		ShowLog("Level "+lvTmp.name+" Downloaded.");
		ProfileManager.Instance().SaveLevelData(_levelIndex);
	}
	
	public virtual void  Uploaded (int _levelIndex){
		ShowLog("Level "+_levelIndex+" Uploaded.");
	}
}
