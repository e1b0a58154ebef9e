/*
 * Screen with no layout of its own that sends the player either to extra time or to the
 * competition end.
 */
using System;
using UnityEngine;

[Serializable]
public class ExtratimePurchase : DefaultGUI
{
	public override void CustomStart()
	{
		has_bg = false;
		title_anim = false;
		has_home_button = false;
		hasFooter = false;
	}

	public override void CustomGUI()
	{
		// Runs only while no scene jump is under way; enough golden balls for the extra-time price
		// sets the flag and returns to Store.prev_scene.
		if (!jumpingScene)
		{
			if (GlobalData.golden_balls >= Coins.compra_minutos_partido)
			{
				GlobalData.extraTimeState = true;
				jumpScene(Store.prev_scene);
			}
			else
			{
				jumpScene("match_competition_end");
			}
		}
	}
}
