// Stand-in for the GameAnalytics SDK: logs each design event; nothing is sent.
using UnityEngine;

public static class GA {
	public static class API {
		public static class Design {
			public static void NewEvent (string eventName, float value) {
				Debug.Log("GameAnalytics: " + eventName + " = " + value);
			}
		}
	}
}
