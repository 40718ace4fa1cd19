/*
 * Pause overlay that binds its two buttons to GameManager methods in Start and, each time it is
 * shown, picks which mission display to reveal from the current level's game mode.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseMenu : MonoBehaviour
{
    public CustomButton homeBtn;
    public CustomButton resumeBtn;

    public GameManager gm;
    public MissionPanel missionPanel;
    public MissionBoard missionBoard;

    public virtual void Start()
    {
        // gm must be assigned before Start runs, or these assignments throw.
        resumeBtn.releaseFunc = gm.GameResume;
        homeBtn.releaseFunc = gm.SlideToGotobase;
    }

    public virtual void ShowMenu()
    {
        this.gameObject.SetActive(true);
        EnemyManager em = EnemyManager.Instance();
        Level lvl = em.GetCurLevel();

        // Levels in any other mode leave both mission views in their existing active state.
        if (lvl.mode.Equals(GameMode.Endless) || lvl.mode.Equals(GameMode.RunEndless))
        {
            this.missionBoard.gameObject.SetActive(false);
            this.missionPanel.gameObject.SetActive(true);
            this.missionPanel.UpdateMission();
        }
        else if (lvl.mode.Equals(GameMode.DailyLevel))
        {
            this.missionBoard.gameObject.SetActive(true);
            this.missionPanel.gameObject.SetActive(false);
            this.missionBoard.UpdateMissionText();
        }
    }

    public virtual void HideMenu()
    {
        this.gameObject.SetActive(false);
    }

    public virtual void Die()
    {
        gm.GameResume();
        PlayerController.Instance().Die();
    }
}
