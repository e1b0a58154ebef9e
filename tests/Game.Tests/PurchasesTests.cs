using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PurchasesTests
{
	static void FreshData()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "iap-" + Guid.NewGuid().ToString("N")));
		GlobalData.golden_balls = 0;	// a new player
		Pantalla.SinMisionesPendientes();
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) EngineHost.Frame();
	}

	// A new player whose purchases the billing pays (a test alone may switch it to paid); unpaid again afterwards.
	static void Pagado(Action prueba)
	{
		FreshData();
		BillingStandIn.paid = true;
		try { prueba(); }
		finally {
			BillingStandIn.paid = false;
			UnityPlayerStandIn.currentActivity = new UnityActivityStandIn();
			InAppAndroid.currentActivity = null;
		}
	}

	// The player reaches the coin packs from a menu's golden-ball icon.
	const string Store = "wait 1; click fondo_balones; wait 2; ";

	// The golden balls of a menu's user bar open the store; a purchase, cancelled by the billing, adds nothing.
	[Fact]
	public void StoreShowsPacksAndBuyEndsCancelled()
	{
		FreshData();
		string o = Host.Runner.Run("career_levels", Store + "dump; click BUY; frames 60");
		int tienda = o.IndexOf("scene: store");
		Assert.True(tienda > 0 && o.IndexOf("\"1,000 golden balls\"") > tienda, o);
		Assert.Contains("1.99 €", o);
		Assert.DoesNotContain("Watch a video", o);
		Assert.True(o.IndexOf("scene: career_levels", tienda) > tienda, o);	// the cancelled purchase goes back where it came from
		Assert.Equal(0, PlayerPrefs.GetInt("GoldenBalls", 0));
	}

	// Opened on the star players' tab, the store shows its packs as on the others.
	[Fact]
	public void StoreOpensOnTheStarPlayersTab()
	{
		FreshData();
		global::Store.selected_type = 4;
		try {
			string o = Host.Runner.Run("store", "frames 5; dump");
			Assert.DoesNotContain("exception", o);
			Assert.Contains("\"1,000 golden balls\"", o);
		} finally { global::Store.selected_type = 1; }
	}

	[Fact]
	public void PaidPackAwardsItsCoinsOnce()
	{
		Pagado(() => {
			Host.Runner.Run("career_levels", Store + "click BUY; wait 4");
			Assert.Equal(1000, PlayerPrefs.GetInt("GoldenBalls", 0));
		});
	}

	[Fact]
	public void IncreaseLimitRaisesCapAndIsRestoredOnNextStart()
	{
		Pagado(() => {
			Host.Runner.Run("store", "frames 5");
			InAppBase.GetInstance().RequestPurchase(InAppSSAmerica.increase_limit);
			Frames(60);
			Assert.Equal(10, PlayerPrefs.GetInt("GamesLeftLimit", 0));
			Assert.True(MainMenu.update_games_limit);
			// A new install on the same account gets the permanent product back through the restore at start.
			FreshData();
			Host.Runner.Run("store", "wait 3");
			Assert.Equal(10, PlayerPrefs.GetInt("GamesLeftLimit", 0));
		});
	}

	// The best score kept while signed out goes up at the next sign-in.
	[Fact]
	public void ScoreSentSignedOutIsKeptAsBestPendingUntilSignIn()
	{
		FreshData();
		Host.Runner.Run("store", "frames 2");
		GameServicesBase.signOutGames();
		GameServicesBase.sendScore(120, GameServicesAmerica.LEADERBOARD_ID);
		GameServicesBase.sendScore(80, GameServicesAmerica.LEADERBOARD_ID);
		Assert.Equal(120, PlayerPrefs.GetInt("pendingBestScore", 0));
		GameServicesBase.signInGames();
		Frames(2);
		Assert.Equal(0, PlayerPrefs.GetInt("pendingBestScore", 0));
	}

	[Fact]
	public void RewardedVideosAreCappedPerZoneForAnHour()
	{
		FreshData();
		Host.Runner.Run("store", "frames 1");
		for (int i = 0; i < AdVideoManager.MAX_VIDEOS_PER_HOUR; i++) {
			Assert.True(AdVideoManager.userCanSeeVideo("FreeCoins"));
			AdVideoManager.registerVideoShown("FreeCoins");
		}
		Assert.False(AdVideoManager.userCanSeeVideo("FreeCoins"));
		Assert.True(AdVideoManager.userCanSeeVideo("RefillBalls"));
		PlayerPrefsEncrypted.SetString("Start-userCanSeeVideo-FreeCoins", DateTime.Now.AddMinutes(-61).ToString());
		Assert.True(AdVideoManager.userCanSeeVideo("FreeCoins"));
	}
}
