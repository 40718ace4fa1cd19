using UnityEngine;

/// <summary>
/// Keeps downloaded stages between runs: each is stored encrypted under "LevelData" + index and
/// put back into EnemyManager.levels on wake.
/// </summary>
public class ProfileManager : MonoBehaviour
{
	static ProfileManager instance;
	
	public static ProfileManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(ProfileManager)) as ProfileManager;
		return instance;
	}
	
	public virtual void Awake ()
	{
		LoadLevelData();
	}
	
	public virtual void SaveLevelData (int _levelIndex)
	{
		Level level = EnemyManager.Instance().levels[_levelIndex];
		PlayerPrefs.SetString("LevelData" + _levelIndex, XmlSaver.Encrypt(XmlSaver.SerializeObject(level, typeof(Level))));
		PlayerPrefs.Save();
	}
	
	public virtual void LoadLevelData ()
	{
		Level[] levels = EnemyManager.Instance().levels;
		
		for(int i = 0; i < levels.Length; i++)
		{
			if(PlayerPrefs.HasKey("LevelData" + i))
				levels[i] = XmlSaver.DeserializeObject(XmlSaver.Decrypt(PlayerPrefs.GetString("LevelData" + i)), typeof(Level)) as Level;
		}
	}
}
