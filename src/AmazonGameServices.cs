/// <summary>
/// Fills every GameServicesBase native hook with a no-op. Achievement, score, leaderboard and
/// sign-in calls do nothing, isLoggedNative always reports false, and the show name and player ID
/// are always empty strings.
/// </summary>
public class AmazonGameServices : GameServicesBase
{
	protected override void initializeNative()
	{
	}

	protected override void setAchievementNative (string code)
	{
	}

	protected override void addAchievementNative(string code, int val)
	{
	}

	protected override void showAchievementsNative()
	{
	}

	protected override void sendScoreNative(int val, string board)
	{
	}

	protected override void showLeaderBoardNative(string board)
	{
	}

	protected override bool isLoggedNative()
	{
		return false;
	}

	protected override void signInNative()
	{
	}
	
	protected override void signOutNative()
	{	
	}

	protected override string getShowNameNative()
	{
		return string.Empty;
	}
	
	protected override string getPlayerIDNative()
	{
		return string.Empty;
	}	
}
