// Stand-in for the AdColony video-ads plug-in: no video is ever available, a show plays nothing.
public enum ADCVideoZoneType { None, Interstitial, V4VC }

public static class AdColony
{
	public delegate void VideoStartedDelegate();
	public delegate void VideoFinishedDelegate(bool ad_shown);
	public delegate void V4VCResultDelegate(bool success, string name, int amount);

	public static VideoStartedDelegate OnVideoStarted;
	public static VideoFinishedDelegate OnVideoFinished;
	public static V4VCResultDelegate OnV4VCResult;

	/// <summary>
	/// Does nothing here, so none of the delegates above is ever called; the real plug-in sets up
	/// the app and its zones.
	/// </summary>
	public static void Configure(string app_version, string app_id, params string[] zone_ids)
	{
	}

	public static int GetV4VCAmount(string zone_id)
	{
		return 0;
	}

	public static bool IsV4VCAvailable(string zone_id)
	{
		return false;
	}

	public static bool IsVideoAvailable()
	{
		return false;
	}

	public static bool ShowV4VC(bool popup, string zone_id)
	{
		return false;
	}

	public static bool ShowVideoAd(string zone_id)
	{
		return false;
	}
}
