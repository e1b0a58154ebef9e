/*
 * Plays this object's preview animation and raises the static is_active flag. The preview ends on
 * the first touch or after 8 seconds, which clears the flag, hides the object and turns off the
 * sostre_grades renderer.
 */
using UnityEngine;


public class CameraPreview : UnityEngine.MonoBehaviour {
	
	static public bool is_active = true;
	private float timeNow;
	private UnityEngine.Transform sostre;

	private void Start () {
		CameraPreview.is_active = true;
		this.gameObject.transform.gameObject.SetActiveRecursively(true);
		this.animation.Play();
	
		// Real time, so Time.timeScale does not stretch the 8-second limit.
		this.timeNow = UnityEngine.Time.realtimeSinceStartup;
		UnityEngine.GameObject g = UnityEngine.GameObject.Find("sostre_grades");
		if(g != null) 
			this.sostre = g.transform;
		
	}
	
	private void Update () {
		// Forced on every frame the preview runs.
		if(this.sostre != null)
			this.sostre.renderer.enabled = true;
		
        if (UnityEngine.Input.touchCount > 0 ||  UnityEngine.Time.realtimeSinceStartup - this.timeNow > 8)
		{
			CameraPreview.is_active = false;
			this.gameObject.transform.gameObject.SetActive(false);
			this.animation.Stop();
			if(this.sostre != null)
				this.sostre.renderer.enabled = false;
			
		}
    }
}
