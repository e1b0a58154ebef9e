/*
 * Turns on the mission menu under a Missions title with a background and footer. The back button
 * plays its button animation and returns to the main menu.
 */
using UnityEngine;
using System;

[Serializable]
public class ViewMissions : DefaultGUI 
{


	#region implemented abstract members


	
	public override void CustomStart ()
	{
		this.title = LocaleManager.getLiteral("Missions");
		this.has_bg = true;
		this.title_anim = true;
		this.hasFooter = true;
		mission_menu.setShow (true);

		this.has_competition_button = false;
	}
	
	public virtual void startAnimUpdate (float size)
	{
		botPrev.animAppearLeft (size);
		botPrev.animAlpha (size);
	}
	public override void CustomUpdate ()
	{


	}
	
	
	
	public override void CustomGUI ()
	{ 

		if (botPrev.button()) goBack ();
		

	}
	

	
	public override void goBack ()
	{
		fireButtonAnim ("prev", botPrev.rect);
		jumpScene ("main_menu");
	}
	
	#endregion
}
