/*
 * Waits on the intro scene until any key or a released mouse button, then loads the main menu
 * once.
 */
using UnityEngine;
/*
	Intro Sequence Controller
*/
public class IntroSequenceController : MonoBehaviour {

	private bool loading = false;
	
	private void Start () {
		
	}
	
	private void Update () {
		if (!loading) {
			if (Input.GetMouseButtonUp(0) ||
				Input.anyKey == true)
			{
				Application.LoadLevel("main_menu");
				loading = true;
			}
		}
	}
}
