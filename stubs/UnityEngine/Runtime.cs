// Stand-in for the Unity engine's runtime services (Time, Input, Screen, Application, Debug,
// PlayerPrefs, WWW, the inspector attributes), and Engine: the host's side, which is not Unity
// API: it runs the frames and the quit that Unity's player would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();

		// One frame: time moves on, then Start (before a script's first Update), Update and
		// FixedUpdate run for each active, enabled script.
		public static void Frame(float seconds) {
			Time.realtimeSinceStartup += seconds;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour script in scripts) {
				if (!script.live || script.started) continue;
				script.started = true;
				script.Call("Start");
			}
			foreach (MonoBehaviour script in scripts) if (script.live) script.Call("Update");
			foreach (MonoBehaviour script in scripts) if (script.live) script.Call("FixedUpdate");
		}

		// Ends the run as the player does: OnApplicationQuit, then every object goes. What was not
		// saved is lost, and time starts again for the next run.
		public static void Quit() {
			foreach (MonoBehaviour script in Scripts()) if (script.awoken) script.Call("OnApplicationQuit");
			foreach (GameObject go in objects.ToArray()) go.Kill();
			Time.time = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			PlayerPrefs.Reload();
		}

		static List<MonoBehaviour> Scripts() { return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList(); }
	}

	public static class Time {
		public static float deltaTime, unscaledDeltaTime, time, realtimeSinceStartup;
		public static float timeScale = 1;
	}

	public static class Input {
		static bool[] buttons = new bool[3];

		public static Vector3 mousePosition;

		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static void SetMouseButton(int button, bool down) { buttons[button] = down; }
	}

	public static class Screen {
		public static int width = 1024, height = 768;
		public static bool showCursor = true;
	}

	public enum SystemLanguage { English }

	public static class Application {
		public static bool isPlaying = true;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
	}

	// Kept in PlayerPrefs.txt beside the program: Save writes it, and the next run reads it.
	public static class PlayerPrefs {
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return prefs;
			}
		}

		internal static void Reload() { prefs = null; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(Prefs[key]) : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? Prefs[key] : defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = value.ToString(); }
		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static void DeleteAll() { Prefs.Clear(); }
		public static void Save() { File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value)); }
	}

	// There is no network here: a request sends nothing and says so in error.
	public class WWW {
		public string url, error;

		public WWW(string url) {
			this.url = url;
			error = "not sent: the engine stand-in has no network";
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public class HideInInspector : Attribute { }

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}
