using UnityEngine;
using System.Collections.Generic;
using fastJSON;

public class mobileIntegration : MonoBehaviour {
	public const string PREFS_NAME = "StrikerSoccerAmerica";
	public const string BANNERS_KEY = "YOUR_BANNERS_KEY";

	public static string PLATFORM = "android";
	public static string PRODUCT_ID = "44";
	public static string id_banner = string.Empty;
	public static string titulo = string.Empty;
	public static string descripcion = string.Empty;
	
	public static AndroidJavaObject androidTracker;
	public static AndroidJavaObject currentActivity;
	public static bool initialized = false;
	public static float ad_time;
	public static bool bannerHidden;
	
	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
		
		if (gameObject.name != "mobileIntegration")
			Debug.LogError ("El objeto mobile se tiene que llamar 'mobileIntegration' !");
		else 
			inicializar (string.Empty);
	}
	
	public static void inicializar(string url)
	{
		if (!initialized)
		{
			AndroidJNI.AttachCurrentThread();
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			
			androidTracker = new AndroidJavaObject("com.melrotia.androidtracker.Alerts", currentActivity, PREFS_NAME, "YOUR_ANALYTICS_ID");
			
			initGame();
			Tracker.inicializar(androidTracker);
			Notifications.inicializar(currentActivity);
			Banners.inicializar();
			
			initialized = true;
		}
	}
	
	public static void initGame()
	{
		androidTracker.Call("initialize", string.Empty, string.Empty, string.Empty,
		                 string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	public static int getVersionCode()
	{
		if (currentActivity != null)
		{
			return currentActivity.Call<int>("getVersionCode");
		}
		
		return 0;
	}
	
	public static void shareIntent(string title, string body, string share_label)
	{
		if (currentActivity != null)
		{
			currentActivity.Call("shareIntent", title, body, share_label);
		}
	}
	
	public static void shareImageIntent(string title, string body, string path, string share_label)
	{
		if (currentActivity != null)
		{
			currentActivity.Call("shareImageIntent", title, body, path, share_label);
		}
	}
	
	#region Android Properties
	/// <summary>
	/// Gets or sets the display density.
	/// </summary>
	/// <value>
	/// The display density expressed as a fraction of the baseline density.
	/// </value>
	public static float Density { get; protected set; }
	
	/// <summary>
	/// Gets or sets the display density dpi.
	/// </summary>
	/// <value>
	/// The display density dpi.
	/// </value>
	public static int DensityDPI { get; protected set; }
	
	/// <summary>
	/// Gets or sets the height pixels.
	/// </summary>
	/// <value>
	/// The height pixels.
	/// </value>
	public static int HeightPixels { get; protected set; }
	
	/// <summary>
	/// Gets or sets the width pixels.
	/// </summary>
	/// <value>
	/// The width pixels.
	/// </value>
	public static int WidthPixels { get; protected set; }
	
	/// <summary>
	/// Gets or sets the scaled density.
	/// </summary>
	/// <value>
	/// The scaled density.
	/// </value>
	public static float ScaledDensity { get; protected set; }
	
	/// <summary>
	/// Gets or sets the X dpi.
	/// </summary>
	/// <value>
	/// The X dpi.
	/// </value>
	public static float XDPI { get; protected set; }
	
	/// <summary>
	/// Gets or sets the Y dpi.
	/// </summary>
	/// <value>
	/// The Y dpi.
	/// </value>
	public static float YDPI { get; protected set; }
	#region RealSize
	/// <summary>
	/// Gets or sets the real size X.
	/// </summary>
	/// <value>
	/// The real size X.
	/// </value>
	public static float RealSizeX { get { return (WidthPixels / XDPI); } protected set{} }
	/// <summary>
	/// Gets or sets the real size Y.
	/// </summary>
	/// <value>
	/// The real size Y.
	/// </value>
	public static float RealSizeY { get { return (HeightPixels / YDPI); } protected set{} }
	#endregion
	#endregion

	public static void DisplayMetricsAndroid()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (new AndroidJavaClass("android.util.DisplayMetrics"))
		using (AndroidJavaObject dm = new AndroidJavaObject("android.util.DisplayMetrics")){
			using (AndroidJavaObject unityActivity = jc.GetStatic<AndroidJavaObject>("currentActivity")){
				using (AndroidJavaObject windowManager = unityActivity.Call<AndroidJavaObject>("getWindowManager")) {
					using (AndroidJavaObject display = windowManager.Call<AndroidJavaObject>("getDefaultDisplay")){
						display.Call("getMetrics", dm);
						Density = dm.Get<float>("density");
						DensityDPI = dm.Get<int>("densityDpi");
						HeightPixels = dm.Get<int>("heightPixels");
						WidthPixels = dm.Get<int>("widthPixels");
						ScaledDensity = dm.Get<float>("scaledDensity");
						XDPI = dm.Get<float>("xdpi");
						YDPI = dm.Get<float>("ydpi");
					}
				}
			}
		}
	}
	
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	private static extern void openShareUiC (string text, string url);

	public static string GetCrossPromotionPlatform()
	{
		string platform = Application.platform.ToString();
		platform = platform.ToLower();
		
		return platform;
	}
	
	public static void GetCrossPromotion()
	{
		try
		{
			string resp = HTTPRequest.getResponse("http://www.melrotia.example/banner_server.php?id_producto="+PRODUCT_ID+"&accion=impresion&platform="+GetCrossPromotionPlatform());
			bool success = false;
			var jsonResp = (Dictionary<string,object>) JsonParser.JsonDecode(resp, ref success);
			
			if (success && jsonResp["codigo"].ToString() == "1")
			{
				id_banner = jsonResp["id_banner"].ToString();
				titulo = jsonResp["titulo"].ToString();
				descripcion = jsonResp["descripcion"].ToString();
				
				// 02/07 -- No mostrar mas de 1 vez la promocion
				int state = PlayerPrefs.GetInt("CrossPromoShown"+id_banner, 0);
				if (state == 0)
				{
					PlayerPrefs.SetInt("CrossPromoShown"+id_banner, 1);
					PlayerPrefs.Save();
				}
				else
					id_banner = string.Empty;
			}
		}
		catch (System.Exception)
		{
			id_banner = string.Empty;
		}
	}
	
	public static bool hasInternet()
	{
		bool hasInternet = false;
		if (iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable)
		{
			hasInternet = true;
		}
		return hasInternet;
	}

	public static void setImmersiveMode()
	{
		if (currentActivity != null)
		{
			currentActivity.Call("setInmersiveMode");
		}
	}
}
