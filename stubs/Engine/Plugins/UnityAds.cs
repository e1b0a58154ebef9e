// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): no ad is ever ready, a show fails.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public enum DebugLevel { NONE, ERROR, WARNING, INFO, DEBUG }

		public static DebugLevel debugLevel;

		public static void Initialize(string appId, bool testMode)
		{
		}

		public static bool isReady(string zoneId)
		{
			return false;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Failed);
		}
	}
}
