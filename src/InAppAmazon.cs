/*
 * Connects the shared in-app purchase base to Prime31's Amazon plugin. While the component is
 * enabled it listens to the static AmazonIAPManager events, and it sends requests out through
 * AmazonIAP. A restore request asks Amazon for item data on every product in productsList. The
 * reply writes each returned price onto the matching product and then raises eventPricesRetrieved.
 * Purchase success and failure events feed the base class's purchase callbacks, and the other
 * events and hooks have empty bodies.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public abstract class InAppAmazon : InAppBase
{
	#region instantiation

	// Class cannot be instantiated (but children can).
	protected InAppAmazon() {}

	#endregion

	#region events

	/// <summary>
	/// The events are static, so each subscription here is paired with a removal in OnDisable.
	/// Without that pairing, a disabled or destroyed component would keep receiving callbacks, and
	/// handlers would stack on each re-enable.
	/// </summary>
	void OnEnable()
	{
		// Listen to all purchase-related events
		AmazonIAPManager.itemDataRequestFailedEvent += itemDataRequestFailedEvent;
		AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEvent;
		AmazonIAPManager.purchaseFailedEvent += purchaseFailedEvent;
		AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEvent;
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent += purchaseUpdatesRequestFailedEvent;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += purchaseUpdatesRequestSuccessfulEvent;
		AmazonIAPManager.onSdkAvailableEvent += onSdkAvailableEvent;
		AmazonIAPManager.onGetUserIdResponseEvent += onGetUserIdResponseEvent;
	}


	void OnDisable()
	{
		// Remove all event handlers
		AmazonIAPManager.itemDataRequestFailedEvent -= itemDataRequestFailedEvent;
		AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEvent;
		AmazonIAPManager.purchaseFailedEvent -= purchaseFailedEvent;
		AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEvent;
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEvent;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= purchaseUpdatesRequestSuccessfulEvent;
		AmazonIAPManager.onSdkAvailableEvent -= onSdkAvailableEvent;
		AmazonIAPManager.onGetUserIdResponseEvent -= onGetUserIdResponseEvent;
	}


	void itemDataRequestFailedEvent()
	{
	}


	void itemDataRequestFinishedEvent( List<string> unavailableSkus, List<AmazonItem> availableItems )
	{
		// tell the scene we retrieved prices from Store
		foreach (AmazonItem item in availableItems)
		{
			// The SKUs come from the request that RequestRestoreNative builds from productsList,
			// so each returned sku is looked up as a name_id.
			InAppProduct prod = getProductByNameID(item.sku);
			prod.price = item.price;
		}
		// This is raised once after the loop, even when no item was available.
		eventPricesRetrieved();
	}


	void purchaseFailedEvent( string reason )
	{
		// The failure reason string is what gets passed as the callback's argument.
		purchaseErrorCallback(reason);
	}


	void purchaseSuccessfulEvent( AmazonReceipt receipt )
	{
		purchaseCompleteCallback(receipt.sku);
	}


	void purchaseUpdatesRequestFailedEvent()
	{
	}


	void purchaseUpdatesRequestSuccessfulEvent( List<string> revokedSkus, List<AmazonReceipt> receipts )
	{
	}


	void onSdkAvailableEvent( bool isTestMode )
	{
	}


	void onGetUserIdResponseEvent( string userId )
	{
	}

	#endregion

	#region impression-related methods

	protected override void InitNative ()
	{
	}

	protected override void RequestPurchaseNative (string name)
	{
		// This only starts the request; the outcome arrives later through purchaseSuccessfulEvent
		// or purchaseFailedEvent.
		AmazonIAP.initiatePurchaseRequest(name);
	}
	
	protected override void RequestRestoreNative (bool auto = false)
	{
		// item data is required in order to sell any item, so request data and pricing for the known products only.
		string[] temp = new string[productsList.Count];
		for (int i=0;i<productsList.Count;i++)
		{
			temp[i] = productsList[i].name_id;
		}
		AmazonIAP.initiateItemDataRequest(temp);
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
