/*
 * Shows a scrollable achievements table of ten rows with name, description, level and star columns
 * under fixed header labels. CustomStart builds every row label and star widget once and sizes the
 * scroll area. CustomGUI draws them inside a scroll view each frame, and CustomUpdate turns mouse
 * drags into scroll movement with momentum. The row texts are built from the row index.
 */
using UnityEngine;
using System;

[Serializable]
public class ViewLogros : DefaultGUI 
{
	
	public GUIObject box; 
	public float shrink=50;
	
	GUIStars[] stars;
	GUILabel[] tit_player;
	GUILabel[] tit_pos;
	GUILabel[] tit_salary;
	
	/// <summary>
	/// scrollPositionY is written both by the drag code in CustomUpdate and by GUI.BeginScrollView
	/// in CustomGUI.
	/// </summary>
	public Vector2 scrollPositionY;
	public float scrollStartY;
	bool scrollingY;
	float scroll_speedY;
	Rect scrollRectY;
	Rect scrollRectY2;
	/// <summary>
	/// Vertical spacing between rows, used for each row's position and for the height of the scroll
	/// content.
	/// </summary>
	int yp2=50;
	
	GUILabel nameTH;
	GUILabel posTH;
	GUILabel salaryTH;
	GUILabel averageTH;

	
	#region implemented abstract members
	
	public override void CustomStart ()
	{
		this.title = LocaleManager.getLiteral("Achievements");
		this.has_bg = true;
		this.title_anim = true;
		
		
		scrollPositionY = new Vector2(0,0);
		
		
		// Each array gets one more slot than there are rows; only indices 0 to 9 are filled and
		// drawn.
		const int num_players = 10;
		stars = new GUIStars[num_players + 1];
		tit_player = new GUILabel[num_players + 1];
		tit_pos = new GUILabel[num_players + 1];
		tit_salary = new GUILabel[num_players + 1];

		box = new GUIObject ("newGUI/fons_fichajug", TextAnchor.MiddleCenter, GUIX(-20), GUIY(20));

		//columnaa de noms
		int pos = 0;
		// The scroll area is centred horizontally on the box and starts 0.32 of the box height
		// above the screen centre, covering 95% of its width and 80% of its height.
		scrollRectY = new Rect(Screen.width/2-box.rect.width/2,  Screen.height/2-box.rect.height*0.32f , box.rect.width*0.95f, box.rect.height*0.8f);

		for (int i = 0; i < num_players; i++)
		{

			// Row pos sits at y = 5 + 50*pos, so row 3 is at 155; each column's x is a fraction of
			// the scroll width divided by xp.
			tit_player [pos] = new GUILabel (TextAnchor.UpperLeft, "Logro " + i,
			                                 "leftlabelblack",
			                                 scrollRectY.width * 0.018f / xp, 5 + yp2 * pos, 150, 35);


			tit_pos [pos] = new GUILabel (TextAnchor.UpperLeft, "Logro description " + i,
			                              "leftlabelblack",
			                              scrollRectY.width * 0.3f / xp, 5 + yp2 * pos, 300, 35);


			
			tit_salary [pos] = new GUILabel (TextAnchor.UpperLeft, "2",
			                                 "rightlabelblack",
			                                 scrollRectY.width * 0.69f / xp, 5 + yp2 * pos, 50, 35);
			
			
			int sizex = 50;
			
			stars [pos] = new GUIStars (TextAnchor.UpperLeft, scrollRectY.width * 0.78f / xp, 12 + yp2 * pos, sizex);
			pos++;
		}
		// Content height is yp2*pos*yp+20; with ten rows and a yp of 1 that is 520.
		scrollRectY2 = new Rect (0, 0, scrollRectY.width, yp2 * pos * yp + 20);
		




		// The headers are drawn after EndScrollView, so they stay in place while the rows scroll.
		nameTH = new GUILabel (TextAnchor.MiddleCenter, "name", "centeredlabelwhite", -230, -177, 195, 35);
		posTH = new GUILabel (TextAnchor.MiddleCenter, "description", "centeredlabelwhite", -76, -177, 130, 35);
		salaryTH = new GUILabel (TextAnchor.MiddleCenter, "level", "centeredlabelwhite", 100, -177, 100, 35);
		averageTH = new GUILabel (TextAnchor.MiddleCenter, "progress", "centeredlabelwhite", 200, -177, 130, 35);
		
		this.has_competition_button = false;
	}

	public virtual void startAnimUpdate (float size)
	{
		botPrev.animAppearLeft (size);
		botPrev.animAlpha (size);
	}





	public override void CustomUpdate ()
	{
		//scroll stuff
		if (Input.GetMouseButtonDown (0)) {
			scrollingY = true;
			// Stores the offset between the mouse and the scroll position, so dragging keeps that
			// offset instead of jumping to the mouse.
			scrollStartY = Input.mousePosition.y - scrollPositionY.y;
		}
		if (scrollingY) {
			if (Input.GetMouseButton (0)) {
					
				float prev_y = scrollPositionY.y ;
				scrollPositionY.y = Input.mousePosition.y - scrollStartY;
					
				// The speed is per second, which lets the coasting step below multiply it by
				// deltaTime.
				scroll_speedY = (scrollPositionY.y - prev_y) / Time.deltaTime;

			} else {
				scrollingY = false;
			}
				
				
		} else {
			if (Mathf.Abs (scroll_speedY) > 0.01f) {
				// After release the speed drops by 10% each frame, so 100 becomes 90 and then 81,
				// until it falls to 0.01 or below and is set to 0.
				scroll_speedY *= (0.9f);
				scrollPositionY.y = scrollPositionY.y + (scroll_speedY * Time.deltaTime);
			} else {
				scroll_speedY = 0;

			}

		}



	}
	

	
	public override void CustomGUI ()
	{ 
		box.draw ();
		
		scrollPositionY = GUI.BeginScrollView (scrollRectY, scrollPositionY, scrollRectY2);
		
		int pos = 0;
		for (int i = 0; i < 10; i++) {
			// Only even rows get a background stripe, which alternates the row shading.
			if (pos % 2 == 0)
				drawPijama (0, yp2 * pos-2*yp, scrollRectY.width, 50*yp);
			
			stars [pos].draw ();
			tit_player [pos].draw ();
			tit_pos [pos].draw ();
			tit_salary [pos].draw ();
			pos++;
		}
		
		
		GUI.EndScrollView ();
		
		
		this.nameTH.draw ();
		this.posTH.draw ();
		this.salaryTH.draw ();
		this.averageTH.draw ();
		
		if (botPrev.button())
			goBack(); 
	}


	
	public override void goBack ()
	{
		fireButtonAnim ("prev", botPrev.rect);
		jumpScene ("main_menu");
	}
	
	#endregion
}
