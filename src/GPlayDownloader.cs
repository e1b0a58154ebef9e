/*
 * While the static downloader flag is set on Android, checks that the expansion file is present.
 * Awake starts fetching it when external storage exists but no main file is found, and Start
 * records an error message for either failure. The static downloading flag, which SplashScreen
 * waits on, ends true only when a check failed. OnGUI then shows the message near the bottom of
 * the screen, and the back key quits.
 */
using UnityEngine;

public class GPlayDownloader : UnityEngine.MonoBehaviour {
	
	public static bool downloader = true;
	
	private bool error_storage_exists = false;
    private string error_storage_message = string.Empty;
    private bool correct = true;

	public static bool downloading = false;
	
	public UnityEngine.GUIStyle style;

	private void Awake() 
	{
		if (GooglePlayDownloader.RunningOnAndroid() && downloader)
		{
			string expPath = GooglePlayDownloader.GetExpansionFilePath();
			if (expPath == null)
			{
				this.error_storage_exists = true;
				this.error_storage_message = "External storage not available";
			}
			else
			{
				string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
				if (mainPath == null)
				{
					downloading = true;
					GooglePlayDownloader.FetchOBB();
				}
			}
		}
	}

	private void Start()
	{
		this.correct = true;

		// Font scales with screen width: 24 at 800 pixels wide and 36 at 1200.
		this.style.fontSize = (int)UnityEngine.Mathf.Round((float)UnityEngine.Screen.width * 24f / 800f);
		
		if(GooglePlayDownloader.RunningOnAndroid() && downloader)
		{
			string expPath = GooglePlayDownloader.GetExpansionFilePath();
			
			if(expPath == null)
			{
				this.correct = false;
				this.error_storage_message = "External storage not available";
			}
			else
			{
				string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
				if (mainPath == null)
				{
					this.correct = false;
					this.error_storage_message = "Missing data file. Try again later.";
				}

			}
		}
		// Set, then cleared below when every check passed, so it stays true only on failure.
		downloading = true;


		if(this.correct)
		{
			downloading = false;
		}
	}

	private void OnGUI() 
	{
		if(downloading)
		{
			UnityEngine.GUI.depth = 1;
			if (!this.correct)
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(0,Screen.height*0.8f,UnityEngine.Screen.width,Screen.height*0.1f),
					this.error_storage_message,this.style);
			}else{
				downloading = false;
			}

			// On Android the back button reports as the Escape key.
			if (UnityEngine.Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
			{
				UnityEngine.Application.Quit ();
			}
		}
	}
}
