// Stand-in for the Google Play Games plug-in (GooglePlayGames.PlayGamesPlatform): no account signs in on this
// device, so sign-in fails and reports and submissions are refused.
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

		public static PlayGamesPlatform Activate() { return Instance; }

		public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
		public bool IsAuthenticated() { return false; }
		public void SignOut() { }
		public string GetUserId() { return string.Empty; }
		public string GetUserDisplayName() { return string.Empty; }
		public void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
		public void ReportProgress(string achievement, double progress, Action<bool> callback) { if (callback != null) callback(false); }
		public void IncrementAchievement(string achievement, int steps, Action<bool> callback) { if (callback != null) callback(false); }
		public void ShowAchievementsUI() { }
		public void ShowLeaderboardUI(string board) { }
	}
}
