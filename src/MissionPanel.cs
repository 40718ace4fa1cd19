using UnityEngine;

/// <summary>
/// The current mission and the run's progress on it (shown by the pause screen).
/// </summary>
public class MissionPanel : MonoBehaviour
{
	public exSpriteFont textMission;
	public exSpriteFont textProgress;
	
	public virtual void UpdateMission ()
	{
		MissionManager mm = MissionManager.Instance();
		mm.UpdateScoreMissions();
		
		MissionDetail mission = mm.GetCurMission();
		textMission.text = mm.GetCurMissionDescription();
		textProgress.text = mission == null ? string.Empty : string.Format("{0}/{1}", mission.progress, mission.goal);
	}
}
