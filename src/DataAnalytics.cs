using System.Collections;
using UnityEngine;

/// <summary>
/// The game's own event log: the events are written to the console.
/// </summary>
public class DataAnalytics : MonoBehaviour {
	
	static DataAnalytics instance;
	
	public static DataAnalytics Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(DataAnalytics)) as DataAnalytics;
		return instance;
	}
	
	public virtual void AddEvent (Hashtable data) {
		string text = "DataAnalytics:";
		
		foreach(DictionaryEntry pair in data)
			text += " " + pair.Key + "=" + pair.Value;
		
		Debug.Log(text);
	}
}
