/*
 * Sets up a screen with no home button at GUI depth 1.
 */
using UnityEngine;
using System;

[Serializable]
public class TutorialViewer : DefaultGUI {

	#region implemented abstract members

	public override void CustomStart ()
	{
		has_home_button = false;

		gui_depth = 1.0f;
	}

	#endregion

}
