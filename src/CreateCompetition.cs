/*
 * Shows up to three saved-competition slots, each read from a saved_games row and drawn as a bar
 * with the user team's name, the competition's name and the team badge, or as an empty slot. A
 * filled slot's next button loads that save and opens competition_menu. An empty slot, or having
 * no saves at all, starts a new SavedCompetition with an id one above the highest saved id and
 * opens select_competition. Delete raises a confirmation popup drawn in CustomPostGUI.
 */
using UnityEngine;



using Boo.Lang;

using UnityScript.Lang;

using System;



[System.Serializable]

public class CreateCompetition : DefaultGUI

{

public DefaultGUI.GUIObject[] bar;

public DefaultGUI.GUIObject[] but;

public DefaultGUI.GUIObject[] del;

public Rect[] tit;

public Rect[] desc;

public DefaultGUI.GUIObject[] guiteams;

public DataTable saved_games;

public Team[] teams;

public SavedCompetition[] competitions;

public Competition[] competition_type;

public bool popupDeleteOn;

public int idCompetitionDelete;

public DefaultGUI.GUIPopUp popDelete;

public int maxid;

/// <summary>
/// Number of slots; every per-slot array is sized by it.
/// </summary>
int maxsaved_comp = 3;





public override void  CustomStart()

{


	GlobalData.state = GameState.NEW_COMPETITION;

	GlobalData.competition_state = CompetitionState.COMPETITON_MENU;

	saved_games = database.ExecuteQuery("select * from saved_games;");

	

	// With nothing saved the slot arrays are never built and maxid is still 0, so the new
	// competition gets id 1.
	if (saved_games.Rows.Count == 0)

	{

		GlobalData.state = GameState.NEW_COMPETITION;

		GlobalData.currentcompetition = new SavedCompetition();

		GlobalData.currentcompetition.data = 1;

		GlobalData.currentcompetition.id = maxid + 1;

        jumpScene("select_competition");

	}

	else

	{

		bar = new DefaultGUI.GUIObject[maxsaved_comp];

		but = new DefaultGUI.GUIObject[maxsaved_comp];

		del = new DefaultGUI.GUIObject[maxsaved_comp];

		tit = new Rect[maxsaved_comp];

		desc = new Rect[maxsaved_comp];

		competitions = new SavedCompetition[maxsaved_comp];

		competition_type = new Competition[maxsaved_comp];

		teams = new Team[maxsaved_comp];

		guiteams = new DefaultGUI.GUIObject[maxsaved_comp];



		int i=0;

		for (i=0; i<maxsaved_comp; i++)

		{

			// Slots are stacked 120 units apart from -150, so the rows sit at -150, -30 and 90; on
			// the same row the next button is at x 240 and the delete button at 164.
			bar[i] = new DefaultGUI.GUIObject("newGUI/pastilla_cargar_partida",TextAnchor.MiddleCenter,-30, -150 + i*120,null);

			but[i] = new DefaultGUI.GUIObject("newGUI/boton_next",TextAnchor.MiddleCenter, 240, -150 + i*120, null);



			// Title and description rects are in screen pixels, taken from the bar's own rect:
			// both start 90 units right of its left edge, and the description is 45 units lower.
			tit[i] = new Rect(bar[i].rect.xMin + 90 * DefaultGUI.xp , bar[i].rect.yMin + 0 * yp, 310 * xp, 40 * yp);

			desc[i] = new Rect(bar[i].rect.xMin + 90 * xp, bar[i].rect.yMin + 45 * yp, 410 * xp, 40 * yp);

		}



		// Slots past the saved row count keep null in competitions, which CustomGUI draws as
		// empty.
		for (i=0; i<saved_games.Rows.Count; i++)

		{



			competitions[i] = SavedCompetition.loadCompetition(saved_games.Rows[i]);



			// maxid tracks the highest loaded id so that a new save gets the next one.
			if (competitions[i].id > maxid)

				maxid = competitions[i].id;



			DataTable d = database.ExecuteQuery("select * from competitions where id = " + competitions[i].id_competition + ";");

			competition_type[i] = Competition.loadCompetition(d[0]);



			d = database.ExecuteQuery("select * from teams where id = " + competitions[i].user_team + ";");

			teams[i] = Team.loadTeam(d[0]);



			// The bar rect is turned back into layout units by dividing by xp and yp, and the
			// badge is then offset by 15 - 30, a net -15 units on both axes from the bar's
			// top-left corner.
			guiteams[i] = new DefaultGUI.GUIObject(teams[i].getEscudoURL(), TextAnchor.UpperLeft, bar[i].rect.xMin/ xp + 15 - 30, bar[i].rect.yMin/ yp + 10 - 30, null);

		

			del[i] = new DefaultGUI.GUIObject("newGUI/boton_borrar",TextAnchor.MiddleCenter,164, -150 + i*120,null);

		}



		

		

		popDelete=new GUIPopUp(LocaleManager.getLiteral("Delete_saved_competition"),LocaleManager.getLiteral("Sure_to_delete_competition"),LocaleManager.getLiteral("YES"), LocaleManager.getLiteral("NO"),false); 

		title = LocaleManager.getLiteral("Saved_competitions");

		has_bg = true;

		title_anim = true;

		has_home_button = true;

		hasFooter=true;

	}

}



public virtual void  startAnimUpdate(float size)

{

}



	public override void  CustomUpdate()

	{

	

	}

	

public override void  CustomGUI()

	{



		if (jumpingScene)

            return;



		// While the popup is open every slot control is drawn disabled; CustomPostGUI re-enables
		// GUI before drawing the popup, so only the popup's buttons respond.
		if (popupDeleteOn)

			UnityEngine.GUI.enabled = false;







		

		int i = 0;

	for (i=0; i<maxsaved_comp; i++)

		{

		bar[i].draw();

		if (competitions[i] != null)

		{

		UnityEngine.GUI.Label(tit[i], teams[i].name, "leftlabelwhite");

		UnityEngine.GUI.Label(desc[i], competition_type[i].name, "leftlabelblack");

			guiteams[i].drawShrink(30);

				if (del[i].button())

				{

					popupDeleteOn=true;

					// The slot index is kept, not the saved id: CustomPostGUI deletes
					// competitions[idCompetitionDelete].
					idCompetitionDelete=i;



				}



				if (but[i].buttonShrink(5))

				{

				GlobalData.state = GameState.COMPETITION;

				GlobalData.currentcompetition = competitions[i];

		    GlobalData.currentcompetition.loadCompetitions(database);

				jumpScene("competition_menu");

				}

		}

		else

		{

		UnityEngine.GUI.Label(tit[i], LocaleManager.getLiteral("Empty_slot"), "leftlabelwhite");

		UnityEngine.GUI.Label(desc[i], LocaleManager.getLiteral("Create_new_competition"), "leftlabelblack");

 

			if (but[i].buttonShrink(5))

				{

					GlobalData.state = GameState.NEW_COMPETITION;

					GlobalData.currentcompetition = new SavedCompetition();

					GlobalData.currentcompetition.data = 1;

					GlobalData.currentcompetition.id = maxid+1;

					jumpScene("select_competition"); 

				}

			}

		}

	}

	



	public override void  CustomPostGUI()

	{

		if (botPrev.button())

		this.goBack();



		UnityEngine.GUI.enabled = true;



		if (popupDeleteOn)

		{

			popDelete.draw();



			if (popDelete.buttonOK())

			{

				competitions[idCompetitionDelete].delete(database);



				// Reloading this scene rebuilds the slots from saved_games, now without the
				// deleted row.
				jumpScene("create_competition"); 

			}



			if (popDelete.buttonNO())

				popupDeleteOn = false;



		}

	}



/// <summary>
/// Reached from the prev button in CustomPostGUI; plays the button animation and returns to
/// main_menu.
/// </summary>
public override void  goBack(){

				this.fireButtonAnim("prev", botPrev.rect);

				jumpScene("main_menu"); 

				GlobalData.state = GameState.MAIN_MENU;

	}

}
