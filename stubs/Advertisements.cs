// Stand-in for the Unity Ads service (UnityEngine.Advertisements): an ad is always ready and plays
// at once to the end, reporting Finished. No ad network is reached.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public enum DebugLevel { None, Error, Warning, Info, Debug }
		public static DebugLevel debugLevel;
		static bool initialized;

		public static void Initialize(string appId, bool testMode) { initialized = true; }
		public static bool isReady(string zoneId = null) { return initialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("ad shown " + zoneId);
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
