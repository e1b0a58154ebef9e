/*
 * Drives Android in-app billing by calling Java methods by name, through JNI, on the current Unity
 * activity. Prices are fetched synchronously: the product ids go out as JSON arrays and a JSON
 * object of prices comes back. Purchases and restores are asynchronous. Update polls the activity
 * for a response state and SKU, turns the state into the matching base-class callback, and each
 * Native callback then calls unityMessageReadIAB. The activity is a static field shared by all
 * instances and fetched lazily.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class InAppAndroid : InAppBase
{
	/// <summary>
	/// These are the values returned by the activity's getResponseStateIAB and dispatched in
	/// Update. getResponseState yields -1 when there is no activity, and -1 falls to the default
	/// case.
	/// </summary>
	public const int STATE_COMPLETE_OK = 0;
	public const int STATE_PENDING = 1;
	public const int STATE_COMPLETE_CANCEL = 2;
	public const int STATE_COMPLETE_FAIL = 3;
	public const int STATE_COMPLETE_RESTORE = 4;

	#region instantiation

	// Class cannot be instantiated (but children can).
	protected InAppAndroid() {}

	#endregion

	#region internals

	int previousTime = 0;
	/// <summary>
	/// Starts at STATE_PENDING, and the cancel, error and restore callbacks set it back to that
	/// value.
	/// </summary>
	int responseCode = 1;
	string skuCode = string.Empty;

	#endregion

	#region impression-related methods

	protected override void InitNative ()
	{
        if (currentActivity == null)
        {
            AndroidJNI.AttachCurrentThread();
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }

	}

	protected override void RequestPurchaseNative (string sku)
	{
		startPurchaseInApp(sku);

	}
	
	protected override void RequestRestoreNative (bool auto = false)
	{
		restorePurchases();
	}
	
	protected override void retrieveInAppPricesNative ()
	{
		// Builds two JSON string arrays: ent holds every product id, and permanent holds only the
		// permanent ones. A length above 2 means an entry is already in the array, because the
		// first entry adds at least two quote characters after the bracket. For example, with ids
		// a and b where only b is permanent, ent becomes ["a","b"] and permanent becomes ["b"].
		string ent = "[";
		string permanent = "[";
		string[] array = new string[productsList.Count];
		for (int i=0;i<productsList.Count;i++)
		{
			array[i] = productsList[i].name_id;
			if (ent.Length > 2)
			{
				ent += ',';
			}
			ent += '"' + productsList[i].name_id + '"';
			if (productsList[i].permanent == true)
			{
				if (permanent.Length > 2)
				{
					permanent += ',';
				}
				permanent += '"' + productsList[i].name_id + '"';
			}
		}
		ent += ']';
		permanent += ']';
		
		string response = initInapps(ent, permanent, array);
		// The reply is read as a JSON object keyed by product id, and only ids present in it get a
		// price. The price event below is raised even when the reply is empty or fails to parse.
		if (!string.IsNullOrEmpty(response))
		{
            bool success = false;
            object parsed = fastJSON.JsonParser.JsonDecode(response, ref success);
            if (success)
            {
                Dictionary<string, object> result = (Dictionary<string, object>)parsed;
                for (int i = 0; i < productsList.Count; i++)
                {
                    if (result.ContainsKey(productsList[i].name_id))
                    {
                        productsList[i].price = result[productsList[i].name_id].ToString();
                    }
                }
            }
        }
		eventPricesRetrieved();
	}

	protected override void purchaseCompleteCallbackNative(string productId)
	{
		unityMessageRead();
	}
	
	protected override void purchaseCancelledCallbackNative(string productId)
	{
		unityMessageRead();
		responseCode = 1;
	}
	
	protected override void purchaseErrorCallbackNative(string productId)
	{
		unityMessageRead();
		responseCode = 1;	
	}

	protected override void purchaseRestoreCallbackNative (string productId)
	{
		unityMessageRead();
		responseCode = 1;	
	}
	
	void Update()
	{
		// Polls at most once per whole second of real time. At 3.2 s the floor is 3, which is
		// above a previousTime of 2, so it polls and stores 3; later frames skip until 4.0 s.
		if (Mathf.Floor(Time.realtimeSinceStartup)>previousTime)
		{
			previousTime = Mathf.FloorToInt(Time.realtimeSinceStartup);
			responseCode = getResponseState();
			skuCode = getSKU();
			switch (responseCode)
			{
				case STATE_PENDING:
					break;
				case STATE_COMPLETE_OK:
					purchaseCompleteCallback(skuCode);
					break;
				case STATE_COMPLETE_CANCEL:
					purchaseCancelledCallback(skuCode);
					break;
				case STATE_COMPLETE_FAIL:
					purchaseErrorCallback(skuCode);
					break;
				case STATE_COMPLETE_RESTORE:
					// For a restore, the SKU string holds a JSON array of product ids, and each id
					// gets its own restore callback.
					ArrayList array = (ArrayList)fastJSON.JsonParser.JsonDecode(skuCode);
					for(int i=0;i<array.Count;i++)
					{
						purchaseRestoreCallback(array[i].ToString());
					}
					break;
				default:
					break;
			}
		}
	}
	#endregion

//---------- NATIVE IAB PART

	public static string initInapps(string ent, string permanent, string[] iphoneIds)
	{
	    // Fetches the activity here as well, so prices can be requested before InitNative has run.
	    if (currentActivity == null)
	    {
	      AndroidJNI.AttachCurrentThread();
	      AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	      currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	    }

		string result = string.Empty;
		
		result = currentActivity.Call<string>("setProductsIAB", new object[2] {ent, permanent});

		return result;
	}
	
	
	public static void startPurchaseInApp(string sku)
	{
		if (currentActivity != null)
		{
			currentActivity.Call("purchaseIAB", new object[1] {sku});
		}
	}
		
	
	public static int getResponseState()
	{
		int result = -1;
		
		if (currentActivity != null)
		{
			result = currentActivity.Call<int> ("getResponseStateIAB", new object[0]);
		}
		
		return result;
	}
	

	public static string getSKU()
	{
		string result = string.Empty;
		
		if (currentActivity != null)
		{
			result = currentActivity.Call<string> ("getSKU", new object[0]);
		}
		
		return result;
	}
	

	public static void restorePurchases()
	{
		if (currentActivity != null)
		{
			currentActivity.Call("restorePurchasesIAB", new object[1] {(string)string.Empty});
		}
	}

	public static void unityMessageRead()
	{
		if (currentActivity != null)
		{
			currentActivity.Call("unityMessageReadIAB");
		}
	}

	public static AndroidJavaObject currentActivity;
}
