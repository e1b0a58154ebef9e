/*
 * Maps each native hook of GameServicesBase onto PlayGamesPlatform. Achievement calls run only
 * when signed in, the achievement and leaderboard show calls start sign-in instead when signed
 * out, and result callbacks are ignored.
 */
using UnityEngine;
using GooglePlayGames;

// Google Play Games layer of the game services: achievements, leaderboard and sign-in over the plug-in.
public class GoogleGameServices : GameServicesBase
{
	protected override void initializeNative()
	{
		PlayGamesPlatform.Activate();
	}

	protected override void setAchievementNative(string code)
	{
		if (isLoggedNative())
			PlayGamesPlatform.Instance.ReportProgress(code, 100.0, (bool ok) => {});
	}

	protected override void addAchievementNative(string code, int val)
	{
		if (isLoggedNative())
			PlayGamesPlatform.Instance.IncrementAchievement(code, val, (bool ok) => {});
	}

	protected override void showAchievementsNative()
	{
		if (isLoggedNative())
			PlayGamesPlatform.Instance.ShowAchievementsUI();
		else
			signInNative();
	}

	protected override void sendScoreNative(int val, string board)
	{
		PlayGamesPlatform.Instance.ReportScore(val, board, (bool ok) => {});
	}

	protected override void showLeaderBoardNative(string board)
	{
		if (isLoggedNative())
			PlayGamesPlatform.Instance.ShowLeaderboardUI(board);
		else
			signInNative();
	}

	protected override bool isLoggedNative()
	{
		return PlayGamesPlatform.Instance.IsAuthenticated();
	}

	protected override void signInNative()
	{
		// On success the Google user id is stored in the saved profile, and a sign-in started
		// under hasStartedGoogleSignInProcess is turned into the one-shot hasJustLogedIn flag.
		PlayGamesPlatform.Instance.Authenticate((bool success) => {
			if (!success)
				return;
			God.Perfil.GoogleID = getPlayerIDNative();
			God.SaveLocalPerfil();
			if (God.hasStartedGoogleSignInProcess)
			{
				God.hasStartedGoogleSignInProcess = false;
				God.hasJustLogedIn = true;
			}
			// The best score kept while signed out goes up now.
			int pending = PlayerPrefs.GetInt("pendingBestScore", 0);
			// 0 means no score is waiting; the key is removed after sending, so the same score
			// goes up only once.
			if (pending > 0)
			{
				sendScoreNative(pending, GameServicesAmerica.LEADERBOARD_ID);
				PlayerPrefs.DeleteKey("pendingBestScore");
				PlayerPrefs.Save();
			}
		});
	}

	protected override void signOutNative()
	{
		PlayGamesPlatform.Instance.SignOut();
	}

	protected override string getShowNameNative()
	{
		// When signed out, the name and the player id are empty strings.
		return isLoggedNative() ? PlayGamesPlatform.Instance.GetUserDisplayName() : string.Empty;
	}

	protected override string getPlayerIDNative()
	{
		return isLoggedNative() ? PlayGamesPlatform.Instance.GetUserId() : string.Empty;
	}
}
