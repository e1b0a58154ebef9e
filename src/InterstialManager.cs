// Interstitial ads: the end of a match or going back to game selection asks for one, shown with the next screen when ready.
public static class InterstialManager
{
	public enum KeyPoint { OnShowScene, MatchStatsClose, GoBackToSelectGame }

	private static bool pendiente = false;

	public static void showInterstitial(KeyPoint kp)
	{
		if (kp != KeyPoint.OnShowScene)
		{
			pendiente = true;
		}
		else if (pendiente && Banners.isInterstitialReady())
		{
			pendiente = false;
			Banners.showInterstitial();
		}
	}
}
