// Stand-in for the Amazon in-app purchasing plug-in (AmazonIAP, AmazonIAPManager): the store sells nothing,
// a purchase fails.
using System;
using System.Collections.Generic;

public class AmazonItem
{
	public string sku;
	public string price;
}

public class AmazonReceipt
{
	public string sku;
}

public static class AmazonIAPManager
{
	public static event Action itemDataRequestFailedEvent;
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event Action purchaseUpdatesRequestFailedEvent;
	public static event Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	public static event Action<bool> onSdkAvailableEvent;
	public static event Action<string> onGetUserIdResponseEvent;

	internal static void ItemData(string[] skus)
	{
		if (itemDataRequestFinishedEvent != null) itemDataRequestFinishedEvent(new List<string>(skus), new List<AmazonItem>());
	}

	internal static void PurchaseFailed(string sku)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(sku);
	}
}

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] items)
	{
		AmazonIAPManager.ItemData(items);
	}

	public static void initiatePurchaseRequest(string sku)
	{
		// Every purchase fails at once here, reporting the sku through purchaseFailedEvent; the
		// real plug-in opens the store's purchase flow.
		AmazonIAPManager.PurchaseFailed(sku);
	}
}
