using System;

public enum MessageBoxType {
	Message,
	YN,
	OK,
	Choose
}

/// <summary>
/// One message waiting for the message box: its kind, texts and the callbacks of its buttons.
/// </summary>
[Serializable]
public class MessageData {
	public MessageBoxType type;
	public string title;
	public string message;
	
	public Action yesFunc;
	public Action noFunc;
	public Action okFunc;
	public Action midFunc;
	
	// Labels of the yes and no buttons; null keeps the usual YES and NO.
	public string yesText;
	public string noText;
	
	public MessageData (MessageBoxType _type, string _title, string _message) {
		type = _type;
		title = _title;
		message = _message;
	}
}
