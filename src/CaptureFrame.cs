/*
 * Hands each frame to Kamcord's recorder just before this camera renders.
 */
using UnityEngine;

public class CaptureFrame : MonoBehaviour {
	
	void OnPreRender() {
		Kamcord.CaptureFrame();
	}
	
}
