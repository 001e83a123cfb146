/*
 * Keeps one persistent tracker that reports events as GET requests to an analytics image endpoint.
 * Awake keeps the first instance, destroys later copies and runs Initialize, which once per
 * process loads or creates a visitor id and session counters in PlayerPrefs. LogEvent passes the
 * joined label to GA.API.Design.NewEvent, then builds the query from those counters and the event
 * fields and has the instance send it as a coroutine. On quit, the session length is logged and
 * PlayerPrefs saved.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UsageTracker : MonoBehaviour {
	public static UsageTracker Instance;
	private static int sessionStart;
	private static int visits;
	/// <summary>
	/// -1 means Initialize has not run yet; Initialize sets it to a non-negative id.
	/// </summary>
	private static int cookieId = -1;
	private static int siteId;
	private static int lastSessionStart;
	private static int firstSessionStart;
	
	public string uacode = "UA-XXXXXXXX-X";
	public string domain = "www.studio.example";
	public string applicationName = "BrushMaster_v0.1";
	
	void Awake() {
		if(Instance != null){
			Destroy(gameObject);
		} else {
			// Instance must be set before Initialize, which reads Instance.domain.
			Instance = this;
		
			Initialize();
			DontDestroyOnLoad(gameObject);
		}
	}
	
	public void OnApplicationQuit(){
		// After the int cast, Time.time gives whole seconds of scaled game time since start.
		LogEvent("General", "Session", "Length", (int)Time.time);
		PlayerPrefs.Save ();
	}
	
	public static void Initialize() {
		if (cookieId != -1)
			return;
		siteId = Instance.domain.GetHashCode();		
		cookieId = PlayerPrefs.GetInt("Analytics_CookieId", -1);
		if (cookieId < 0) {
			cookieId = RandomID();
			PlayerPrefs.SetInt("Analytics_CookieId", cookieId);
			PlayerPrefs.SetInt("Analytics_FirstSessionStart", Epoch());
		}
		firstSessionStart = PlayerPrefs.GetInt("Analytics_FirstSessionStart", Epoch());
		// This is read before it is overwritten below, so it holds the previous session's start,
		// or now on the first run.
		lastSessionStart = PlayerPrefs.GetInt("Analytics_LastSessionStart", Epoch());
		visits = PlayerPrefs.GetInt("Analytics_Visits", 1);
		sessionStart = Epoch();
		PlayerPrefs.SetInt("Analytics_LastSessionStart", sessionStart);
		// Stores one more than this session's count: the first launch reads 1 and saves 2.
		PlayerPrefs.SetInt("Analytics_Visits", visits + 1);
	}
	
	public static void LogEvent(string Category, string Event="", string Action="", int Value=0){
		// Non-empty parts are joined with ':', so ("General", "Session", "Length") gives
		// "General:Session:Length".
		string Label = Category;
		
		if (!string.IsNullOrEmpty (Event))
						Label += ":" + Event;
		if (!string.IsNullOrEmpty (Action))
						Label += ":" + Action;
		// NewEvent gets the unescaped label and runs even when no tracker exists in the scene.
		GA.API.Design.NewEvent (Label, Value);
		Label = WWW.EscapeURL (Label);
		Event = WWW.EscapeURL (Event);
		Action = WWW.EscapeURL (Action);
		Category = WWW.EscapeURL (Category);
		
		if(Instance == null){
			Debug.Log("A Google Analytics component needs to be added to the current Scene");
			return;
		}
		Initialize();
		
		// Construct call (see http://code.google.com/mobile/analytics/docs/web/#campaigns)
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		
		parameters["utmje"] = "0";
		parameters["utmcs"] = "-";
		parameters["utmfl"] = "-";
		parameters["utmcr"] = "1";
		parameters["utmwv"] = "4.6.5";
		parameters["utmac"] = Instance.uacode;
		parameters["utmdt"] = WWW.EscapeURL(Instance.applicationName);
		parameters["utmhn"] = WWW.EscapeURL(Instance.domain);
		parameters["utmn"] = RandomID().ToString();
		parameters["utmsc"] = WWW.EscapeURL("24-bit");
		parameters["utmsr"] = string.Format("{0}x{1}", Screen.width, Screen.height);
		parameters["utmul"] = Application.systemLanguage.ToString();
		parameters["utmp"] = Instance.applicationName;
		
		string aValues = string.Format("__utma={0}.{1}.{2}.{3}.{4}.{5};", 
		                               siteId, cookieId, firstSessionStart, lastSessionStart, sessionStart, visits);
		
		string bValues = string.Format("__utmb={0};", siteId);
		
		string cValues = string.Format("__utmc={0};", siteId);
		
		string zValues = string.Format("__utmz={0}.{1}.{2}.1.utmccn=(direct)|utmcsr=(direct)|utmcmd=(none);",
		                               siteId, Epoch(), visits);
		
		parameters["utmcc"] = WWW.EscapeURL(string.Format("{0}+{1}+{2}+{3}", aValues, bValues, cValues, zValues));
		
		// Category is already escaped here; an empty Event turns it into General, so
		// LogEvent("Menu") sends 5(General*)(0).
		if(!string.IsNullOrEmpty(Category)){
			if(string.IsNullOrEmpty (Event)){
				Category = "General";
			}
			string Data;
			if(!string.IsNullOrEmpty (Action)){
				Data = string.Format("5({0}*{1}*{2})({3})", Category, Event, Action, Value);
			}
			else{
				Data = string.Format("5({0}*{1})({2})", Category, Event, Value);
			}
			parameters["utme"] = Data;
			parameters["utmt"] = "event";
		}
		
		string url = "http://www.google-analytics.com/__utm.gif?";
		foreach (KeyValuePair<string, string> pair in parameters)
		{
			url += string.Format("{0}={1}&", pair.Key, pair.Value);
		}
		// Drops the trailing '&'.
		url = url.Substring(0, url.Length-1);
		Instance.SendLog(url);
	}
	
	private void SendLog(string url)
	{
		// The coroutine runs on Instance, so it stops if that object is destroyed.
		Instance.StartCoroutine(SendRequest(url));
	}
	
	public static IEnumerator SendRequest(string url)
	{
		WWW www = new WWW(url);
		
		// Waits until the request completes before logging its error and URL.
		yield return www;
		
		Debug.LogWarning("Finish Sending");
		Debug.Log("  Error: " + www.error);
		Debug.Log("  URL:" + url);
	}
	
	/// <summary>
	/// Generate a random integer between 0 and 2^31 - 2 (2147483646)
	/// </summary>
	public static int RandomID() {
		return UnityEngine.Random.Range(0, Int32.MaxValue);
	}
	
	/// <summary>
	/// Generate epoch timestamp - the number of seconds
	/// elapsed since January 1, 1970 00:00:00 GMT
	/// </summary>
	public static int Epoch() {
		// The cast drops fractional seconds.
		return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
	}
}
