using System.Collections;
using UnityEngine;

// Takes the champions photo: the screen is captured once the GUI hides (capturing is true meanwhile), then shared if asked.
public class PhotoCaptureController : MonoBehaviour
{
	private static PhotoCaptureController _instance;

	public bool capturing = false;

	public string path;

	public static PhotoCaptureController instance {
		get {
			if( _instance == null ) _instance = new GameObject("PhotoCaptureController").AddComponent<PhotoCaptureController>();
			return _instance;
		}
	}

	public void StartCaptureProcess( bool compartir ) {
		capturing = true;
		StartCoroutine( capture( compartir ) );
	}

	IEnumerator capture( bool compartir ) {
		yield return new WaitForSeconds( 1 );
		path = Application.persistentDataPath + "/champions.png";
		Application.CaptureScreenshot( path );
		capturing = false;
		if( compartir ) mobileIntegration.shareImageIntent( LocaleManager.getLiteral("Champions"), string.Empty, path, LocaleManager.getLiteral("share_video") );
	}
}
