/*
 * Routes purchase and restore requests to startPurchaseInApp and restorePurchases, whose bodies
 * are empty, and its initInapps returns an empty string. It also overrides eventPurchaseCompleted
 * with an empty body, so nothing runs when that method is called on this class.
 */
using UnityEngine;

public abstract class InAppWindows : InAppBase
{
	#region instantiation

	// Class cannot be instantiated (but children can).
	protected InAppWindows() {}

	#endregion

	#region impression-related methods

	protected override void InitNative ()
	{
	}
	
	protected override void RequestPurchaseNative (string name)
	{
        startPurchaseInApp(name);
	}

	protected override void RequestRestoreNative (bool auto = false)
	{
        restorePurchases();
	}
	
	protected override void retrieveInAppPricesNative ()
	{
	}

	protected override void purchaseCompleteCallbackNative(string productId)
	{
	}

	#endregion

	#region Interface with payouts
    public string initInapps(string ent, string permanent, string[] iphoneIds)
    {
        return string.Empty;
    }

    protected override void eventPurchaseCompleted(InAppProduct prod)
    {
    }

    public void startPurchaseInApp(string name)
    {
    }

    public void restorePurchases()
    {
    }
    #endregion
}
