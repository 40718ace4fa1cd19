using UnityEngine;

/// <summary>
/// The game's clock: frame time stands still while the game is paused.
/// </summary>
public class TimerController : MonoBehaviour {
	
	public static float deltaTime {
		get { return Time.deltaTime; }
	}
	
	public static void LogEvent (string eventName) {
		Stats.Analytics.LogEvent(eventName);
	}
}
