using UnityEngine;

/// <summary>
/// Shares the last message set by the result or level-up screen to WeChat friends or timeline.
/// </summary>
[System.Serializable]
public class SharePanel : BasePanel
{
	public CustomButton friendsBtn;
	public CustomButton timelineBtn;
	
	string friendsTitle = string.Empty;
	string friendsDescription = string.Empty;
	string timelineTitle = string.Empty;
	string timelineDescription = string.Empty;
	
	public override void Start ()
	{
		base.Start();
		
		friendsBtn.releaseFunc = ShareToFriends;
		timelineBtn.releaseFunc = ShareToTimeline;
	}
	
	public virtual void SetFriendsMessage (string _title, string _description)
	{
		friendsTitle = _title;
		friendsDescription = _description;
	}
	
	// The timeline shows only the title, so callers pass their description as the title.
	public virtual void SetTimelineMessage (string _title, string _description)
	{
		timelineTitle = _title;
		timelineDescription = _description;
	}
	
	public virtual void ShareToFriends ()
	{
		GeekWeixin.SendAppContent(friendsTitle, friendsDescription, string.Empty, PlayerPrefs.GetString("app_url"), string.Empty, 0);
		HideMenu();
	}
	
	public virtual void ShareToTimeline ()
	{
		GeekWeixin.SendAppContent(timelineTitle, timelineDescription, string.Empty, PlayerPrefs.GetString("app_url"), string.Empty, 1);
		HideMenu();
	}
}
