/*
 * Shows the assigned blink object by activating it when StartBlinkNow is called.
 */
using UnityEngine;

public class StartBlink : MonoBehaviour {

	public GameObject blink;

	public void StartBlinkNow(){
		blink.SetActive (true);
	}
}
