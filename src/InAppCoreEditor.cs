/*
 * Completes every purchase request at once by passing the requested name straight to
 * purchaseCompleteCallback, with no store involved. Initialization, restore, price retrieval and
 * the other native hooks all have empty bodies.
 */
using UnityEngine;

public abstract class InAppCoreEditor : InAppBase
{
	#region instantiation

	// Class cannot be instantiated (but children can).
	protected InAppCoreEditor() {}

	#endregion

	#region impression-related methods

	protected override void InitNative ()
	{
	}

	protected override void RequestPurchaseNative (string name)
	{
		purchaseCompleteCallback(name);
	}
	
	protected override void RequestRestoreNative (bool auto = false)
	{
	}

	protected override void purchaseRestoreCallbackNative (string productId)
	{
	}

	protected override void retrieveInAppPricesNative ()
	{
	}

	protected override void purchaseCompleteCallbackNative(string productId)
	{
	}
	
	protected override void purchaseCancelledCallbackNative(string productId)
	{
	}
	
	protected override void purchaseErrorCallbackNative(string productId)
	{
	}

	#endregion
}
