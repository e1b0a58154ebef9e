// Stand-in for the game's Android Java side reached through AndroidJavaObject: the Unity activity's billing,
// banner, share and display methods, and the analytics tracker class. Billing answers prices from its own
// catalogue and, to a purchase, cancelled (tests alone may set BillingStandIn.paid); no ad is ever shown.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[AndroidJavaStandIn("com.unity3d.player.UnityPlayer")]
public class UnityPlayerStandIn
{
	/// <summary>
	/// Unity's UnityPlayer.currentActivity is the running Android activity; here it is one plain
	/// object, created once and shared by every caller.
	/// </summary>
	public static UnityActivityStandIn currentActivity = new UnityActivityStandIn();
}

public static class BillingStandIn
{
	public static bool paid = false;
}

public class UnityActivityStandIn
{
	const int OK = 0, IDLE = 1, CANCELLED = 2, RESTORED = 4;
	// The store's catalogue: product id (after the package prefix) -> price as the store shows it.
	static Dictionary<string, string> catalogue = new Dictionary<string, string> {
		{ "increase_limit", "3.49 €" }, { "buy_2000_coins", "1.99 €" }, { "buy_5000_coins", "3.99 €" },
		{ "buy_12000_coins", "11.99 €" }, { "buy_28000_coins", "27.99 €" }, { "buy_62000_coins", "59.99 €" },
		{ "refill_games", "0.99 €" }, { "compra_editor", "2.49 €" } };
	List<string> permanent = new List<string>(), owned = new List<string>();
	int state = IDLE;
	string sku = string.Empty;

	static string[] Skus(string json)
	{
		return ((System.Collections.ArrayList)fastJSON.JsonParser.JsonDecode(json)).Cast<object>().Select(o => o.ToString()).ToArray();
	}

	public string setProductsIAB(string products, string permanents)
	{
		permanent = Skus(permanents).ToList();
		Dictionary<string, object> prices = new Dictionary<string, object>();
		foreach (string s in Skus(products)) {
			string price;
			if (catalogue.TryGetValue(s.Substring(s.IndexOf('.') + 1), out price)) prices[s] = price;
		}
		return MiniJSON.jsonEncode(prices);
	}

	public void purchaseIAB(string product)
	{
		sku = product;
		state = BillingStandIn.paid ? OK : CANCELLED;
		if (state == OK && permanent.Contains(product) && !owned.Contains(product)) owned.Add(product);
	}

	// A restore reports the permanent products bought; with none there is nothing to report.
	public void restorePurchasesIAB(string unused)
	{
		if (owned.Count == 0) return;
		state = RESTORED;
		sku = MiniJSON.jsonEncode(owned);
	}

	public int getResponseStateIAB() { return state; }
	public string getSKU() { return sku; }

	public void unityMessageReadIAB()
	{
		state = IDLE;
		sku = string.Empty;
	}

	public void setupAds(string key, string position) { }
	public void createInterstitial(string key) { }
	public void showAd() { }
	public void hideAd() { }
	public void disableAds() { }
	public int getAdHeight() { return 0; }
	public int getAdWidth() { return 0; }
	public bool showInterstitial() { return false; }
	public bool showInterstitial(string unit) { return false; }
	public bool isInterstitialReady() { return false; }
	public bool isInterstitialReady(string unit) { return false; }

	public int getVersionCode() { return 1; }
	public void setInmersiveMode() { }

	public void shareIntent(string title, string body, string label)
	{
		Debug.Log("share: " + title + " " + body);
	}

	public void shareImageIntent(string title, string body, string path, string label)
	{
		Debug.Log("share: " + title + " " + body + " " + path);
	}

	public AndroidWindowManagerStandIn getWindowManager() { return new AndroidWindowManagerStandIn(); }
}

public class AndroidWindowManagerStandIn
{
	public AndroidWindowManagerStandIn getDefaultDisplay() { return this; }

	public void getMetrics(DisplayMetricsStandIn dm)
	{
		dm.widthPixels = Screen.width;
		dm.heightPixels = Screen.height;
		dm.densityDpi = (int)Screen.dpi;
		// density follows Android's densityDpi/160 rule, so 320 dpi gives 2. scaledDensity only
		// copies it, leaving out the font scale that Android multiplies in, and xdpi and ydpi
		// repeat Screen.dpi instead of per-axis measured values.
		dm.density = dm.scaledDensity = Screen.dpi / 160f;
		dm.xdpi = dm.ydpi = Screen.dpi;
	}
}

[AndroidJavaStandIn("android.util.DisplayMetrics")]
public class DisplayMetricsStandIn
{
	public float density, scaledDensity, xdpi, ydpi;
	public int densityDpi, heightPixels, widthPixels;
}

[AndroidJavaStandIn("com.melrotia.androidtracker.Alerts")]
public class AndroidTrackerStandIn
{
	public AndroidTrackerStandIn(object activity, string prefsName, string analyticsId) { }

	public void initialize(string a, string b, string c, string d, string e, string f, string g) { }
}
