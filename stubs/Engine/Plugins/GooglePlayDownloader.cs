// Stand-in for the Google Play expansion-file (OBB) downloader plug-in: the data ships in StreamingAssets,
// so the expansion data is found there and nothing is fetched.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	public static string GetExpansionFilePath()
	{
		return Application.streamingAssetsPath;
	}

	public static string GetMainOBBPath(string expansionFilePath)
	{
		return Directory.Exists(expansionFilePath) ? expansionFilePath : null;
	}

	public static void FetchOBB()
	{
	}
}
