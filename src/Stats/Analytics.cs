using System.Collections.Generic;
using UnityEngine;

namespace Stats {
	// Where in the game an ad would be offered.
	public enum ECBLocation {
		Default,
		_MAINMENU_SPLASH_SCREEN,
		dailylevel_finish
	}
	
	/// <summary>
	/// Analytics and ads. No service is reachable here: events are logged and no ad is shown.
	/// </summary>
	public class Analytics {
		public static bool DEBUG = false;
		// Whether ads may be shown at all.
		public static bool adsOn = false;
		
		public static void LogEvent (string eventName) {
			Debug.Log("Analytics: " + eventName);
		}
		
		public static void LogEvent (string eventName, Dictionary<string, object> parameters) {
			string text = "Analytics: " + eventName;
			
			foreach(KeyValuePair<string, object> pair in parameters)
				text += " " + pair.Key + "=" + pair.Value;
			
			Debug.Log(text);
		}
		
		public static void LogEventCount (string eventName, int count, string key, string value) {
			Debug.Log("Analytics: " + eventName + " " + count + " " + key + "=" + value);
		}
		
		public static void PurchaseUpgrade (string item, int coins, int fish) {
			Debug.Log("Analytics: Upgrade " + item + " coins=" + coins + " fish=" + fish);
		}
		
		/// <summary>
		/// Returns whether an ad was shown; none is.
		/// </summary>
		public static bool ShowAds (ECBLocation location) {
			Debug.Log("Analytics: ad at " + location + " (no ad)");
			return false;
		}
	}
}
