/*
 * Keeps one in-app component alive across scenes. Init stores the product catalogue and calls the
 * platform hooks in order. The platform's answers come back through the protected dispatchers,
 * which look the product up by name_id, run the matching native hook and then raise the event.
 */
using System.Collections.Generic;
using UnityEngine;

// Platform-independent base of the in-app layers (InAppAndroid, InAppAmazon, InAppWindows, InAppCoreEditor):
// keeps the product list, routes requests to the platform hooks and dispatches their answers to the event* methods.
public abstract class InAppBase : MonoBehaviour
{
	public class InAppProduct
	{
		public int id;
		public string name_id;
		public string name_literal;
		public string desc_literal;
		public string price;
		public string icon;
		public bool permanent;
		public int monedes;
		public float price_euros;

		public InAppProduct(int _id, string _name_id, string _name_literal, string _desc_literal, string _price, string _icon, bool _permanent, int _monedes, float _price_euros)
		{
			id = _id;
			name_id = _name_id;
			name_literal = _name_literal;
			desc_literal = _desc_literal;
			price = _price;
			icon = _icon;
			permanent = _permanent;
			monedes = _monedes;
			price_euros = _price_euros;
		}
	}

	private static InAppBase instance = null;

	protected List<InAppProduct> productsList = new List<InAppProduct>();

	public static InAppBase GetInstance()
	{
		return instance;
	}

	private void Awake()
	{
		// A second instance destroys its whole GameObject; the first keeps serving GetInstance.
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	public virtual void Start()
	{
	}

	// Keeps the catalogue, starts the platform, asks it for the prices and for the purchases to restore.
	public void Init(List<InAppProduct> products)
	{
		// The list is stored before the hooks run, so answers arriving during them can already be
		// matched by name_id.
		productsList = products;
		InitNative();
		retrieveInAppPricesNative();
		RequestRestoreNative(true);
	}

	public void RequestPurchase(string name_id)
	{
		RequestPurchaseNative(name_id);
	}

	public InAppProduct getProductByNameID(string name_id)
	{
		// Linear search: the first product with that name_id wins, and an unknown id gives null.
		foreach (InAppProduct prod in productsList)
		{
			if (prod.name_id == name_id)
				return prod;
		}
		return null;
	}

	#region platform hooks

	/// <summary>
	/// Implemented per platform: start the store, buy, restore, fetch prices and finish a completed
	/// purchase; the other three native callbacks are optional and do nothing here.
	/// </summary>
	protected abstract void InitNative();
	protected abstract void RequestPurchaseNative(string sku);
	protected abstract void RequestRestoreNative(bool auto = false);
	protected abstract void retrieveInAppPricesNative();
	protected abstract void purchaseCompleteCallbackNative(string productId);
	protected virtual void purchaseCancelledCallbackNative(string productId) {}
	protected virtual void purchaseErrorCallbackNative(string productId) {}
	protected virtual void purchaseRestoreCallbackNative(string productId) {}

	#endregion

	#region events

	/// <summary>
	/// Overridden to react to results; all of them do nothing by default.
	/// </summary>
	protected virtual void eventPricesRetrieved() {}
	protected virtual void eventPurchaseCompleted(InAppProduct product) {}
	protected virtual void eventRestoreCompleted(InAppProduct product) {}
	protected virtual void eventPurchaseCancelled(InAppProduct product) {}
	protected virtual void eventPurchaseError(InAppProduct product) {}

	#endregion

	#region dispatchers

	/// <summary>
	/// The product is looked up before the native hook runs, and the completed event fires only for
	/// a known product.
	/// </summary>
	protected void purchaseCompleteCallback(string productId)
	{
		InAppProduct prod = getProductByNameID(productId);
		purchaseCompleteCallbackNative(productId);
		if (prod != null)
			eventPurchaseCompleted(prod);
	}

	protected void purchaseCancelledCallback(string productId)
	{
		InAppProduct prod = getProductByNameID(productId);
		purchaseCancelledCallbackNative(productId);
		// Unlike completion, the cancel, error and restore events are raised even when the id is
		// not in the catalogue, with null as the product.
		eventPurchaseCancelled(prod);
	}

	protected void purchaseErrorCallback(string productId)
	{
		InAppProduct prod = getProductByNameID(productId);
		purchaseErrorCallbackNative(productId);
		eventPurchaseError(prod);
	}

	protected void purchaseRestoreCallback(string productId)
	{
		InAppProduct prod = getProductByNameID(productId);
		purchaseRestoreCallbackNative(productId);
		eventRestoreCompleted(prod);
	}

	#endregion
}
