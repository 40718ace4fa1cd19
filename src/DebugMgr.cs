using UnityEngine;

/// <summary>
/// The debug display: switched on by the cheat button, it prints the lines logged to it.
/// </summary>
public class DebugMgr {
	public static bool show;
	
	public static void Switch () {
		show = !show;
	}
	
	public static void Log (string _text) {
		if(show)
			Debug.Log(_text);
	}
}
