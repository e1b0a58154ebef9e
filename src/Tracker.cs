/*
 * Each tracking method turns its event into one text line, with the event name first and then its
 * arguments separated by spaces. registrar then writes that line to the Unity log behind a
 * "Tracker: " prefix, and no state is kept between calls.
 */
using UnityEngine;

// Analytics: pages, matches, coins, videos and purchases, recorded to the log.
public static class Tracker
{
	/// <summary>
	/// The tracker object is ignored and only the call itself is logged.
	/// </summary>
	public static void inicializar(AndroidJavaObject tracker) { registrar("inicializar"); }

	public static void trackPageView(string page) { registrar("page " + page); }

	public static void trackMatchPlayedEvent(string state, int value) { registrar("match_played " + state + " " + value); }

	/// <summary>
	/// Goals are joined with a dash, so ("hard", 2, 1) logs "Tracker: match_difficulty hard 2-1".
	/// </summary>
	public static void trackMatchDifficultyEvent(string difficulty, int goals1, int goals2) { registrar("match_difficulty " + difficulty + " " + goals1 + "-" + goals2); }

	public static void trackCoinsSpendEvent(string label, int amount) { registrar("coins_spend " + label + " " + amount); }

	public static void trackCoinsRewardEvent(string label, int amount) { registrar("coins_reward " + label + " " + amount); }

	public static void trackVideos(string action, string zone) { registrar("video " + action + " " + zone); }

	public static void trackIAPs(string state, string sku, long cents) { registrar("iap " + state + " " + sku + " " + cents); }

	private static void registrar(string s)
	{
		Debug.Log("Tracker: " + s);
	}
}
