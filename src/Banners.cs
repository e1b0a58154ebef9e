/*
 * Drives Android banner and interstitial ads by forwarding calls through JNI to methods on the
 * Unity player's current activity. inicializar must run first: it attaches the thread, fetches the
 * activity and sets up the banner. Until then every other call does nothing or returns a default,
 * because currentActivity is null. showAd records the show time and clears bannerHidden, which
 * autoHideAd later reads to hide the banner once after a delay. getAdHeight caches the last height
 * the activity reported.
 */
using UnityEngine;

public static class Banners
{
	#region Admod Banners
	public static bool initialized = false;
	public static bool banners_initialized = false;

	/// <summary>
	/// Real time in seconds of the last showAd; autoHideAd measures elapsed time from it.
	/// </summary>
	public static float ad_time = 0;
	public static bool bannerHidden = false;

	public static AndroidJavaObject currentActivity;
	public static int bannerHeight = 0;


	public static void inicializar(){
		if (!initialized) {
		
			AndroidJNI.AttachCurrentThread ();
			AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
			setupBanner("YOUR_ADMOB_BANNER_UNIT_ID", "TR");
			
			initialized = true;
		}
	}
	
	
	public static void setupBanner(string banner_key, string position)
	{
		if ( currentActivity != null ) {
			currentActivity.Call("setupAds", banner_key, position);
		}
	}
	
	
	public static void setupInterstitial(string interstitial_key)
	{
		if ( currentActivity != null )
			currentActivity.Call("createInterstitial", interstitial_key);
	}
	public static bool isThereBannerAd() {
		Debug.Log("isThereBannerAd");
		return true;
	}
	public static bool isThereInterstitial() {
		Debug.Log("isThereInterstitial");
		return true;
	}

	public static bool getAdsEnabled() {
		return true;
	}
	public static void showAd()
	{
		Debug.Log ("showAd");
		if ( currentActivity != null ) {
			ad_time = Time.realtimeSinceStartup;
			bannerHidden = false;
			
			currentActivity.Call ("showAd");
		}
	}	

	public static void showAd(Vector2 position)
	{
		Debug.Log ("showAd");

		if ( currentActivity != null ) {
			if (!banners_initialized) {
				banners_initialized = true;
			}

			ad_time = Time.realtimeSinceStartup;
			bannerHidden = false;
			
			currentActivity.Call ("showAd");

			// The height is stored so that getAdHeight can still return it when no activity is
			// present.
			bannerHeight = currentActivity.Call<int> ("getAdHeight");
		}
	}	
	
	public static void showInterstitial()
	{
		if ( currentActivity != null )
			currentActivity.Call<bool> ("showInterstitial");
	}


	public static void showInterstitial(string unit_id)
	{
		if ( currentActivity != null )
			currentActivity.Call<bool> ("showInterstitial", unit_id);
	}

	public static bool isInterstitialReady()
	{
		if ( currentActivity != null )
			return currentActivity.Call<bool> ("isInterstitialReady");
		
		return false;
	}

	public static bool isInterstitialReady(string unit_id)
	{
		if ( currentActivity != null )
			return currentActivity.Call<bool> ("isInterstitialReady", unit_id);
		
		return false;
	}

	public static void showOfferWall() {		
	}

	public static void autoHideAd(float time_hide) {
		if ( currentActivity != null ) {
			// Example: the banner is shown at 10 s and time_hide is 5, so a call at 16 s gives
			// diff 6 and hides the banner; bannerHidden then blocks further hides until the next
			// showAd.
			float diff = Time.realtimeSinceStartup - ad_time;

			if ( (diff > time_hide) && !bannerHidden ) {
				bannerHidden = true;
				Banners.hideAd ();
			}
		}
	}
	
	
	public static void hideAd()
	{
		if ( currentActivity != null ) {
			currentActivity.Call ("hideAd");
		}
	}	
	
	public static void disableAds()
	{
		if ( currentActivity != null ) {
			currentActivity.Call ("disableAds");
		}
	}

	#endregion
	
	#region iAd Banners Method
	

	public static void interstitialDidHid()
	{
	}
	
	/// <summary>
	/// Refreshes bannerHeight from the activity when it can, and otherwise returns the last stored
	/// value, which is 0 before any.
	/// </summary>
	public static int getAdHeight() {
		if ( currentActivity != null ) {
			bannerHeight = currentActivity.Call<int> ("getAdHeight");
		}
		
		return bannerHeight;
	}
	
	public static int getAdWidth() {
		if ( currentActivity != null ) {
			return currentActivity.Call<int> ("getAdWidth");
		}
		
		return 0;
	}
	

	#endregion
	}
