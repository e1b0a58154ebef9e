/*
 * Shows a loading screen whose title and message are set in the static fields before the scene
 * loads, then copied into the two Text labels in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInAppLoading : MonoBehaviour {

	public Text labelTitle;
	public Text labelMessage;

	public static string title=null;
	public static string message;

	private static UIInAppLoading _instance;

	public static UIInAppLoading Instance{
		get{
			// The lookup runs only while the level named in_app_loading is loaded; elsewhere, with
			// nothing cached, this returns null.
			if (_instance == null && Application.loadedLevelName=="in_app_loading") {
				_instance = FindObjectOfType (typeof(UIInAppLoading)) as UIInAppLoading;
			}
			
			return _instance;
		}
	}
	// Use this for initialization
	void Start () {
		labelTitle.text=title;
		labelMessage.text=message;
	}

}
