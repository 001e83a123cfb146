// Stand-in for Unity Ads: no advert is fetched or shown; it logs and answers at once.
namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool initialized;

		public static bool isSupported { get { return true; } }
		public static bool allowPrecache;

		public static void Initialize (string gameId) {
			initialized = true;
			Debug.Log("UnityAds: initialized for " + gameId);
		}

		public static bool isReady () { return initialized; }

		public static void Show (string zoneId, ShowOptions options) {
			Debug.Log("UnityAds: video ad shown");
			options.resultCallback(ShowResult.Finished);
		}
	}
}
