using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queues messages for the message box and shows them one at a time, the next once the box is
/// closed.
/// </summary>
public class MessageManager : MonoBehaviour {
	public MessageBox messageBox;
	
	Queue<MessageData> messages = new Queue<MessageData>();
	// The message last added; SetYNDisplay changes its button labels.
	MessageData lastMessage;
	MessageData curMessage;
	
	static MessageManager instance;
	
	public static MessageManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(MessageManager)) as MessageManager;
		return instance;
	}
	
	/// <summary>
	/// A message is shown on the next frame at the earliest, so a message added by the callback of
	/// the closing one is not cleared by that closing.
	/// </summary>
	public virtual void Update () {
		if(messages.Count > 0 && !messageBox.gameObject.activeSelf)
			ShowNextMessage();
	}
	
	public virtual void AddMessage (string _title, string _message) {
		Add(new MessageData(MessageBoxType.Message, _title, _message));
	}
	
	/// <summary>
	/// A yes/no question; yes runs _yesFunc, no just closes.
	/// </summary>
	public virtual void AddMessage (string _title, string _message, Action _yesFunc) {
		MessageData m = new MessageData(MessageBoxType.YN, _title, _message);
		m.yesFunc = _yesFunc;
		Add(m);
	}
	
	public virtual void AddOKMessage (string _title, string _message, Action _okFunc) {
		MessageData m = new MessageData(MessageBoxType.OK, _title, _message);
		m.okFunc = _okFunc;
		Add(m);
	}
	
	void Add (MessageData m) {
		messages.Enqueue(m);
		lastMessage = m;
	}
	
	/// <summary>
	/// Relabels the yes and no buttons of the message added last.
	/// </summary>
	public virtual void SetYNDisplay (string _yesText, string _noText) {
		if(lastMessage == null)
			return;
		
		lastMessage.yesText = _yesText;
		lastMessage.noText = _noText;
		
		if(lastMessage == curMessage && messageBox.gameObject.activeSelf)
			UpdateYNText();
	}
	
	void ShowNextMessage () {
		curMessage = messages.Dequeue();
		messageBox.ShowMessage(curMessage);
		UpdateYNText();
	}
	
	void UpdateYNText () {
		if(messageBox.textYes != null)
			messageBox.textYes.text = curMessage.yesText != null ? curMessage.yesText : Language.Get("YES", "Menu");
		
		if(messageBox.textNo != null)
			messageBox.textNo.text = curMessage.noText != null ? curMessage.noText : Language.Get("NO", "Menu");
	}
}
