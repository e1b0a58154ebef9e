/*
 * Builds a static list of ad platforms once Start runs, then answers availability queries and
 * shows videos by trying the platforms in list order. Rewarded videos are capped per game zone:
 * each shown video is counted in encrypted prefs together with the start time of a 60-minute
 * window, and the count is checked before a video is offered. ShowAwardedVideo stores the callback
 * and zone, and awardedVideoViewed reads them later when a platform reports the reward. All static
 * calls find no platforms until Start has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdVideoManager : MonoBehaviour
{
	/// <summary>
	/// A zone is blocked once its count reaches this number, until its window has run out.
	/// </summary>
	public const int MAX_VIDEOS_PER_HOUR = 3;

	public const int MINUTES_UNTIL_NEW_VIDEOAVAILABLE = 60;

	/// <summary>
	/// Set by ShowAwardedVideo and read by awardedVideoViewed; each new show call overwrites it and
	/// gameZoneVideo.
	/// </summary>
	private static AdVideoManager.OnVideoViewed callback;

	private static string gameZoneVideo;

	private static List<AdVideoPlatform> plataformas;

	private void Start()
	{
		// Keeps this object alive across scene loads, so the platforms it set up keep running.
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		AdVideoManager.plataformas = new List<AdVideoPlatform>();
		// Comma-separated platform names; only "adcolony" and "unityads" are recognized and others
		// are skipped. The order here is the order in which platforms are tried.
		string adPlatforms = "unityads";
		if (!string.IsNullOrEmpty(adPlatforms))
		{
			foreach (string platform in adPlatforms.Split(",".ToCharArray()))
			{
				switch (platform)
				{
				case "adcolony":
					AdVideoManager.plataformas.Add (new AdVideoPlatformAdcolony ());
					break;
				case "unityads":
					AdVideoManager.plataformas.Add (new AdVideoPlatformUnityAds ());
					break;
				}
			}
		}

		// ReSharper disable once LoopCanBeConvertedToQuery
		foreach (AdVideoPlatform current in AdVideoManager.plataformas)
		{
			// Every platform reports rewards through awardedVideoViewed.
			current.Init (new AdVideoPlatform.onRewarderVideoViewed (AdVideoManager.awardedVideoViewed));
		}
	}

	private void OnApplicationPause(bool pause)
	{
		// The list is null until Start has run.
		if (AdVideoManager.plataformas == null)
		{
			return;
		}

		foreach (AdVideoPlatform current in AdVideoManager.plataformas)
		{
			current.onApplicationPause (pause);
		}
	}

	public static bool isAwardedVideoAvailable(string gameZone)
	{
		// The zone cap is checked first, so a capped zone returns false even when a platform has a
		// video ready.
		if (!AdVideoManager.userCanSeeVideo (gameZone))
		{
			return false;
		}
		if (AdVideoManager.plataformas == null)
		{
			return false;
		}
		foreach (AdVideoPlatform current in AdVideoManager.plataformas)
		{
			if (current.isRewardedVideoAvailable ())
			{
				return true;
			}
		}

		return false;
	}

	public static bool isInterstitialVideoAvailable(string gameZone)
	{
		if (!AdVideoManager.userCanSeeVideo (gameZone))
		{
			return false;
		}
		if (AdVideoManager.plataformas == null)
		{
			return false;
		}
		foreach (AdVideoPlatform current in AdVideoManager.plataformas) {
			if (current.isAdVideoAvailable ()) {
				return true;
			}
		}

		return false;
	}

	public static void ShowAwardedVideo(string gameZone, AdVideoManager.OnVideoViewed _callb = null)
	{
		// The callback and zone are stored before the null check, so they are replaced even when
		// nothing is shown. This method does not check the cap; isAwardedVideoAvailable does.
		AdVideoManager.callback = _callb;
		AdVideoManager.gameZoneVideo = gameZone;
		if (AdVideoManager.plataformas == null)
		{
			return;
		}
		foreach (AdVideoPlatform current in AdVideoManager.plataformas)
		{
			if (current.isRewardedVideoAvailable ())
			{
				// ReSharper disable once ExceptionNotDocumentedOptional
				Tracker.trackVideos ("viewed", gameZone);
				// The view is counted before showRewardedVideo is called.
				AdVideoManager.registerVideoShown (gameZone);
				current.showRewardedVideo ();
				return;
			}
		}
	}

	/// <summary>
	/// Uses the first platform with an interstitial ready; no zone and no cap count are involved.
	/// </summary>
	public static void ShowInterstitialVideo()
	{
		if (AdVideoManager.plataformas == null)
		{
			return;
		}
		foreach (AdVideoPlatform current in AdVideoManager.plataformas)
		{
			if (current.isAdVideoAvailable ())
			{
				current.showAdVideo ();
				return;
			}
		}
	}

	public static void awardedVideoViewed(string name, int num)
	{
		// Nothing is tracked or passed on unless ShowAwardedVideo stored a callback; the reward is
		// tracked under the zone last passed to it.
		if (AdVideoManager.callback != null)
		{
			// ReSharper disable once ExceptionNotDocumentedOptional
			Tracker.trackVideos ("awarded", AdVideoManager.gameZoneVideo);
			AdVideoManager.callback (name, num);
		}
	}

	public static void registerVideoShown(string idGameLocation)
	{
		// ReSharper disable once ExceptionNotDocumentedOptional
		int count = PlayerPrefsEncrypted.GetInt("Num-userCanSeeVideo-" + idGameLocation, 0);
		count++;
		// ReSharper disable once ExceptionNotDocumentedOptional
		string start = PlayerPrefsEncrypted.GetString("Start-userCanSeeVideo-" + idGameLocation, string.Empty);
		if (!string.IsNullOrEmpty (start)) {
			DateTime d = DateTime.Parse (start);
			DateTime now = DateTime.Now;
			TimeSpan t = now.Subtract (d);
			// Math.Abs makes a clock set backward count as elapsed time too. Example: window
			// started at 10:00 with count 3; at 11:05 the 65 minutes exceed 60, so the count
			// resets to 1 and the window restarts; at 10:30 the count becomes 4.
			int minutes = Math.Abs ((int)t.TotalMinutes);
			if (minutes >= AdVideoManager.MINUTES_UNTIL_NEW_VIDEOAVAILABLE) {
				// ReSharper disable once ExceptionNotDocumentedOptional
				PlayerPrefsEncrypted.SetInt ("Num-userCanSeeVideo-" + idGameLocation, 1);
				// ReSharper disable once ExceptionNotDocumentedOptional
				PlayerPrefsEncrypted.SetString ("Start-userCanSeeVideo-" + idGameLocation, DateTime.Now.ToString ());
			} else {
				// ReSharper disable once ExceptionNotDocumentedOptional
				PlayerPrefsEncrypted.SetInt ("Num-userCanSeeVideo-" + idGameLocation, count);
			}
		} else {
			// ReSharper disable once ExceptionNotDocumentedOptional
			PlayerPrefsEncrypted.SetInt ("Num-userCanSeeVideo-" + idGameLocation, 1);
			// ReSharper disable once ExceptionNotDocumentedOptional
			PlayerPrefsEncrypted.SetString ("Start-userCanSeeVideo-" + idGameLocation, DateTime.Now.ToString ());
		}
	}

	/// <summary>
	/// Returns true while fewer than three views are counted, once at least 60 minutes have passed
	/// since the window start, or when no start is stored. Example: count 3, start 10:00, so false
	/// at 10:45 and true at 11:00.
	/// </summary>
	public static bool userCanSeeVideo(string idGameLocation)
	{
		// ReSharper disable once ExceptionNotDocumentedOptional
		int count = PlayerPrefsEncrypted.GetInt("Num-userCanSeeVideo-" + idGameLocation, 0);
		if (count < AdVideoManager.MAX_VIDEOS_PER_HOUR) {
			return true;
		}

		// ReSharper disable once ExceptionNotDocumentedOptional
		string start = PlayerPrefsEncrypted.GetString("Start-userCanSeeVideo-" + idGameLocation, string.Empty);
		if (!string.IsNullOrEmpty (start)) {
			DateTime dateTime = DateTime.Parse (start);
			DateTime now = DateTime.Now;
			TimeSpan timeSpan = now.Subtract (dateTime);
			int minutes = Math.Abs ((int)timeSpan.TotalMinutes);
			if (minutes >= AdVideoManager.MINUTES_UNTIL_NEW_VIDEOAVAILABLE) {
				return true;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Receives the name and number the platform reports with the reward.
	/// </summary>
	public delegate void OnVideoViewed(string name, int n);

}
