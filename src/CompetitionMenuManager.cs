/*
 * Runs the hub screen of a saved competition: a column of three menu buttons (dashboard,
 * standings, calendar) that switch between child panels, plus a Next button that moves the season
 * forward. CustomStart reads the saved game from the database. It decides which panel the
 * standings button opens, finds the next unplayed match overall and the user team's next match,
 * builds the menu GUI objects and may prepare a popup offering a higher difficulty. CustomGUI
 * turns button presses into a new GlobalData.competition_state, and CustomUpdate notices the
 * change on a later frame and calls changeStateObject to hide the old panel and show the new one.
 * CustomPostGUI handles Back, the difficulty popup and Next, which either advances the date
 * through the playNextRound coroutine, jumps to season end, or fills GlobalData for the user's
 * match and jumps to the match preview.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;

using Boo.Lang;

using UnityScript.Lang;



[System.Serializable]

public class CompetitionMenuManager : DefaultGUI

{

/// <summary>
/// Panels switched by changeStateObject; the first CustomUpdate deactivates all six, then shows
/// only the one for the current state.
/// </summary>
public UnityEngine.GameObject competition_menu;

public UnityEngine.GameObject standings;

public UnityEngine.GameObject groupboard;

public UnityEngine.GameObject finals;

public UnityEngine.GameObject calendar;

public UnityEngine.GameObject rankings;

/// <summary>
/// Panel from the latest changeStateObject call; after a switch the show call runs last, so it
/// holds the new panel, and balonesCallback forwards to it.
/// </summary>
public UnityEngine.GameObject selected_object;

/// <summary>
/// Panel state the standings button opens, recomputed in CustomStart as LEAGUE, STANDINGS or
/// FINALS.
/// </summary>
public CompetitionState default_standings_state = CompetitionState.STANDINGS;

public Team teamdb;

public Competition competition_type;

/// <summary>
/// The user team's next unplayed match with both teams loaded, or null when none remains.
/// </summary>
public Match next_match;

/// <summary>
/// Earliest unplayed match of the saved game for any team; playNextRound moves the competition date
/// to its date.
/// </summary>
public Match next_data;

public bool campeon;

public DefaultGUI.GUIObject menu_bg;

public DefaultGUI.GUIObject menu_home;

public DefaultGUI.GUIObject menu_standings;

public DefaultGUI.GUIObject menu_calendar;

public DefaultGUI.GUIObject icon_home;

public DefaultGUI.GUIObject icon_standings;

public DefaultGUI.GUIObject icon_calendar;

/// <summary>
/// Coloured button drawn under the active menu entry; changeStateObject moves its y to that entry.
/// </summary>
public DefaultGUI.GUIObject menu_selected;

public DefaultGUI.GUILabel label_home;

public DefaultGUI.GUILabel label_standings;

public DefaultGUI.GUILabel label_calendar;

/// <summary>
/// Built only when difficulty is below 2 and a too-good flag is set; otherwise null and
/// CustomPostGUI skips it.
/// </summary>
private DefaultGUI.GUIPopUp toogoodPopUp;

private bool toGoodDebug;

private bool started = false;

/// <summary>
/// State whose panel is shown, compared every frame with GlobalData.competition_state to detect a
/// switch.
/// </summary>
private CompetitionState last_state = CompetitionState.COMPETITON_MENU;

private bool finished;

/// <summary>
/// Created in CustomStart; CustomGUI and CustomPostGUI read its visible flag, so they rely on
/// CustomStart having run.
/// </summary>
[System.NonSerialized]

public static DefaultGUI.GUIPopupIAP popupBuyStarPlayer;

public override void  CustomStart()

{

	// Both sides require difficulty below 2, so the next level is 1 or 2 and the lookup below
	// finds a name. Example: difficulty 0 gives current "easy" and next "medium".
	if (GlobalData.currentcompetition.dificulty < 2 && GlobalData.bTooGood || (toGoodDebug&&GlobalData.currentcompetition.dificulty < 2))
	{
	string dificult=null;
	if (GlobalData.currentcompetition.dificulty+0==0)  dificult=LocaleManager.getLiteral("easy"); 
	else if (GlobalData.currentcompetition.dificulty+0==1)  dificult=LocaleManager.getLiteral("medium");
	else if (GlobalData.currentcompetition.dificulty+0==2) dificult=LocaleManager.getLiteral("hard"); 
	
	// Strips the numbered "1. ", "2. ", "3. " prefixes from the localized names so they read
	// inside a sentence.
	dificult=dificult.Replace("1. ", string.Empty).Replace("2. ", string.Empty).Replace("3. ", string.Empty);
	
	string nextDificult=null;
	if (GlobalData.currentcompetition.dificulty+1==0)  nextDificult=LocaleManager.getLiteral("easy"); 
	else if (GlobalData.currentcompetition.dificulty+1==1)  nextDificult=LocaleManager.getLiteral("medium");
	else if (GlobalData.currentcompetition.dificulty+1==2) nextDificult=LocaleManager.getLiteral("hard"); 
	nextDificult=nextDificult.Replace("1. ", string.Empty).Replace("2. ", string.Empty).Replace("3. ", string.Empty);
		
	// The message joins the localized text, the current level, a linking literal, the next level
	// and "?"; pressing OK raises the difficulty in CustomPostGUI.
	toogoodPopUp=new GUIPopUp(LocaleManager.getLiteral("Alert"),LocaleManager.getLiteral("toogoodtext")+dificult+LocaleManager.getLiteral("aLiteral")
				+nextDificult+"?",LocaleManager.getLiteral("OK"), LocaleManager.getLiteral("cancel"),false); 

	}
	else if (GlobalData.currentcompetition.dificulty==2 && GlobalData.bTooGood)
	{
	// At the highest level there is nothing above to offer, so the flag is cleared without a
	// popup.
	GlobalData.bTooGood=false;
	}
	
	
	MyUnitySingleton.setBGMusic();
	GlobalData.state = GameState.COMPETITION;

	GlobalData.setControl(GlobalData.currentcompetition.control);

	//Calculamos si aparecen los resultados o los grupos, depende cuando se cree la competición



				DataTable result= database.ExecuteQuery("select * from matches where id_saved_game="+GlobalData.currentcompetition.id+

													" and data<="+GlobalData.currentcompetition.data+" and played=1 and (id_team_1="+GlobalData.currentcompetition.user_team+

														" or id_team_2="+GlobalData.currentcompetition.user_team+") order by data desc limit 1;");

				// The query returns the user's most recently played match up to the current date;
				// that match's competition type decides between the league and standings views.
				if (result.Rows.Count > 0)

				{

					Match last_match = Match.loadMatch(result.Rows[0]);

					int type_last_match = GlobalData.currentcompetition.getCompetitionType(last_match.id_competition);

					if (type_last_match == 1) //league

						this.default_standings_state = CompetitionState.LEAGUE;

					else

						this.default_standings_state = CompetitionState.STANDINGS;

				}

				else

				{

					// Before any match is played, competition id 19 opens standings and every
					// other id opens the league view.
					if (GlobalData.currentcompetition.id_competition==19)

						this.default_standings_state = CompetitionState.STANDINGS;

					else

						this.default_standings_state = CompetitionState.LEAGUE;



				}



					if (this.default_standings_state == CompetitionState.LEAGUE)

					{

						// A league whose phase is past 1 has moved to knockout rounds, so the
						// standings button opens the finals panel instead.
						SavedGameCompetitions sgc = GlobalData.currentcompetition.getInternationalLeague();

						if (sgc.fase > 1) // semis, quarterals, 8_best, 16_best etc

							this.default_standings_state = CompetitionState.FINALS;

					}



	// Each button starts at the bottom edge of the one above, the first under headerBar1, so the
	// three stack with no gap.
	menu_home = new DefaultGUI.GUIObject("newGUI/boton_menu_bn", TextAnchor.UpperLeft, 0, headerBar1.rect.yMax/yp, null);

	menu_standings = new DefaultGUI.GUIObject("newGUI/boton_menu_bn", TextAnchor.UpperLeft, 0, menu_home.rect.yMax/yp, null);

	menu_calendar = new DefaultGUI.GUIObject("newGUI/boton_menu_bn", TextAnchor.UpperLeft, 0, menu_standings.rect.yMax/yp, null);

	// Icons sit 61 units from the left and 8 below the top of their button.
	icon_home = new DefaultGUI.GUIObject("newGUI/icons/icon_home", TextAnchor.UpperLeft, 61, menu_home.rect.yMin / yp + 8, null);

	icon_standings = new DefaultGUI.GUIObject("newGUI/icons/icon_resultados", TextAnchor.UpperLeft, 61, menu_standings.rect.yMin / yp + 8, null);

	icon_calendar = new DefaultGUI.GUIObject("newGUI/icons/icon_calendario", TextAnchor.UpperLeft, 61, menu_calendar.rect.yMin / yp + 8, null);



	// A second texture is loaded; changeStateObject uses setTexture(1) for the active entry and
	// setTexture(2) for the others.
	icon_home.loadTexture2("newGUI/icons/icon_home02");

	icon_standings.loadTexture2("newGUI/icons/icon_resultados02b");

	icon_calendar.loadTexture2("newGUI/icons/icon_calendario02b");



	menu_bg = new DefaultGUI.GUIObject("newGUI/boton_menu_bn", TextAnchor.UpperLeft, 0, 0, null);

	// Stretched to the full screen height minus the footer to form the column background.
	menu_bg.rect.height = Screen.height - footerBar.rect.height;

	menu_selected = new DefaultGUI.GUIObject("newGUI/boton_menu_color", TextAnchor.UpperLeft, 0, headerBar1.rect.yMax/yp, null);



	// Each label covers the bottom 40% of its button: y is offset by 0.6 of the height and the
	// height is 0.4.
	label_home=new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral("DASHBOARD"), "centeredlabel", menu_home.rect.x / xp, menu_home.rect.y / yp + menu_home.rect.height*0.6f / yp, menu_home.rect.width / xp, menu_home.rect.height*0.4f / yp);

	label_standings=new GUILabel(TextAnchor.UpperLeft,  LocaleManager.getLiteral("STANDINGS"), "centeredlabel", menu_standings.rect.x / xp, menu_standings.rect.y / yp + menu_standings.rect.height*0.6f / yp, menu_standings.rect.width / xp, menu_standings.rect.height*0.4f / yp);

	label_calendar=new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral("CALENDAR"), "centeredlabel", menu_calendar.rect.x / xp, menu_calendar.rect.y / yp + menu_calendar.rect.height*0.6f / yp, menu_calendar.rect.width / xp, menu_calendar.rect.height*0.4f / yp);



	teamdb = Team.loadTeam(database, GlobalData.currentcompetition.user_team);

	next_data = null;



	DataTable result3 = database.ExecuteQuery("select * from matches where id_saved_game="+GlobalData.currentcompetition.id +" and data>="+GlobalData.currentcompetition.data+" and played=0 order by data asc limit 1;");

	if (result3.Rows.Count > 0)

		next_data = Match.loadMatch(result3.Rows[0]);





	// Same as the query above but limited to matches where the user team plays.
	DataTable result2 = database.ExecuteQuery("select * from matches where id_saved_game="+GlobalData.currentcompetition.id +" and data>="+GlobalData.currentcompetition.data+" and played=0 and (id_team_1="+GlobalData.currentcompetition.user_team+" or id_team_2="+GlobalData.currentcompetition.user_team+") order by data asc limit 1;");

	if (result2.Rows.Count > 0)

	{

		next_match = Match.loadMatch(result2.Rows[0]);



		next_match.team1 = Team.loadTeam(database,next_match.id_team_1);

		next_match.team2 = Team.loadTeam(database,next_match.id_team_2);

		competition_type = Competition.getByPK(database,next_match.id_competition,GlobalData.currentcompetition.id);



	}

	else

	{

		// With no user match left, the saved game's own competition is used, so competition_type
		// is still set for CustomGUI.
		competition_type = Competition.getByPK(database,GlobalData.currentcompetition.id_competition,GlobalData.currentcompetition.id);

	}

	if (GlobalData.currentcompetition.hasFinished())

		finished = true;



	popupBuyStarPlayer = new DefaultGUI.GUIPopupIAP(this, "", "",

	                                                  "0","coins", "inapp/limit_increase", false);



	gui_depth = 10;

	hasTitle = true;



	title = teamdb.ShortenName();



	hasFooter = true;

	has_bg = false;



	// Clears the five activation values each time the screen starts.
	GlobalData.velocitat_activat=0;

	GlobalData.defensa_activat=0;

	GlobalData.resistencia_activat=0;

	GlobalData.tecnica_activat=0;

	GlobalData.xutar_activat=0;

}



public override void  CustomUpdate()

{

	// One-time setup on the first frame: hide every panel, set every icon to its inactive texture,
	// then show the panel for the current state.
	if (!started)

	{

		if (next_match != null)

			this.setBallButton();



		competition_menu.SetActive(false);

		standings.SetActive(false);

		groupboard.SetActive(false);

		finals.SetActive(false);

		calendar.SetActive(false);

		rankings.SetActive(false);



		icon_home.setTexture(2);

		icon_standings.setTexture(2);

		icon_calendar.setTexture(2);



		last_state = GlobalData.competition_state;

		this.changeStateObject(GlobalData.competition_state, true);



		started = true;

	}



	// Hiding runs before showing because COMPETITON_MENU and QUIT_COMPETITION share
	// competition_menu, and so selected_object ends on the new panel.
	if (last_state != GlobalData.competition_state)

	{

		this.changeStateObject(last_state, false);

		this.changeStateObject(GlobalData.competition_state, true);



		last_state = GlobalData.competition_state;

	}

}



/// <summary>
/// Maps a state to its panel, moves the highlight to the matching button, sets the icon texture and
/// activates or deactivates the panel; STANDINGS, LEAGUE and FINALS share the standings button and
/// icon.
/// </summary>
private void  changeStateObject(CompetitionState object_type, bool new_state)

{

	UnityEngine.GameObject stateMenu = null;

	switch (object_type)

	{

	case CompetitionState.COMPETITON_MENU:

		stateMenu = competition_menu;



		menu_selected.rect.y = menu_home.rect.y;

		// When hiding the home panel because RANKING is being opened, the home icon keeps its
		// active texture.
		if (new_state)

			icon_home.setTexture(1);

		else if (GlobalData.competition_state!=CompetitionState.RANKING)

			icon_home.setTexture(2);

		break;

	case CompetitionState.STANDINGS:

		stateMenu = standings;



		menu_selected.rect.y = menu_standings.rect.y;



		if (new_state)

			icon_standings.setTexture(1);

		else

			icon_standings.setTexture(2);

		break;

	case CompetitionState.LEAGUE:

		stateMenu = groupboard;



		menu_selected.rect.y = menu_standings.rect.y;

		if (new_state)

			icon_standings.setTexture(1);

		else

			icon_standings.setTexture(2);

		break;

	case CompetitionState.FINALS:

		stateMenu = finals;



		menu_selected.rect.y = menu_standings.rect.y;

		if (new_state)

			icon_standings.setTexture(1);

		else

			icon_standings.setTexture(2);

		break;

	case CompetitionState.CALENDAR:

		stateMenu = calendar;



		menu_selected.rect.y = menu_calendar.rect.y;

		if (new_state)

			icon_calendar.setTexture(1);

		else

			icon_calendar.setTexture(2);

		break;

	case CompetitionState.RANKING:

		stateMenu = rankings;

		// Rankings.CustomStart runs on both show and hide; showing changes no icon, so home keeps
		// its texture.
		stateMenu.GetComponent<Rankings>().CustomStart();



		menu_selected.rect.y = menu_home.rect.y;

		if (!new_state)

			icon_home.setTexture(2);

		break;

	case CompetitionState.QUIT_COMPETITION:

		stateMenu = competition_menu;



		menu_selected.rect.y = menu_home.rect.y;

		if (new_state)

			icon_home.setTexture(1);

		else if (GlobalData.competition_state!=CompetitionState.RANKING)

			icon_home.setTexture(2);



		// Quitting reloads the competition_menu scene and resets the state, but the panel toggle
		// below still runs.
		jumpScene("competition_menu");

		GlobalData.competition_state = CompetitionState.COMPETITON_MENU;

		break;



	}



	this.selected_object = stateMenu;

	// For a state with no case, stateMenu stays null: selected_object becomes null and nothing is
	// toggled.
	if (stateMenu)

		stateMenu.SetActive(new_state);

}



	public override void  CustomGUI()

	{

		// While the purchase popup is visible, the menu buttons are drawn disabled and ignore
		// clicks.
		if (popupBuyStarPlayer.visible)

			UnityEngine.GUI.enabled=false;



		menu_bg.drawFill();



		// Buttons only change GlobalData.competition_state; CustomUpdate switches the panels on a
		// later frame.
		if (menu_home.button())

			GlobalData.competition_state = CompetitionState.COMPETITON_MENU;



		if (menu_standings.button())

			GlobalData.competition_state = this.default_standings_state;



		if (menu_calendar.button())

			GlobalData.competition_state = CompetitionState.CALENDAR;



		// When the competition phase is 100, the highlight and icons are drawn disabled;
		// GUI.enabled is restored before the labels.
		if (this.competition_type.fase==100)

			UnityEngine.GUI.enabled=false;



		menu_selected.draw();

		icon_home.drawWithState();

		icon_standings.drawWithState();

		icon_calendar.drawWithState();



		UnityEngine.GUI.enabled=true;





		label_home.draw();

		label_standings.draw();

		label_calendar.draw();

}



public virtual IEnumerator playNextRound()

{

	// Waits one frame, then moves the date to next_data, saves, reloads the competitions and ends
	// the match.
	yield return null;

		

	if (this.next_data!=null)

	{

		GlobalData.currentcompetition.data = next_data.data;

		GlobalData.currentcompetition.update(database);

		GlobalData.currentcompetition.loadCompetitions(database);



	}



	Debug.Log("EndMatch");

	GlobalData.EndMatch();

}





public override void  CustomPostGUI()

{

	if (popupBuyStarPlayer.visible)

		UnityEngine.GUI.enabled=false;



	if (botPrev.button())

		this.goBack();





	// The popup shows while either flag is set; No only clears the flags, OK also raises the
	// difficulty and stores it in the database and in PlayerPrefs "DifficultyLevel".
	if ((GlobalData.bTooGood  && this.toogoodPopUp!=null)|| (toGoodDebug && this.toogoodPopUp!=null))

	{

		this.toogoodPopUp.draw();



		if (this.toogoodPopUp.buttonNO())

		{

			GlobalData.bTooGood=false;

			toGoodDebug=false;

			

		}

		else if (this.toogoodPopUp.buttonOK())

		{

			GlobalData.bTooGood=false;

			toGoodDebug=false;

			GlobalData.currentcompetition.dificulty++;

			

			GlobalData.currentcompetition.save(database);

			UnityEngine.PlayerPrefs.SetInt("DifficultyLevel", GlobalData.currentcompetition.dificulty);

			UnityEngine.PlayerPrefs.Save();

			GlobalData.setDifficult(GlobalData.currentcompetition.dificulty);

			

		}

		

	}



	// The Next logic is skipped only when the competition has finished and a user match still
	// exists.
	if (!this.finished || this.next_match == null)

	{

	// Another match comes before the user's, so Next only advances the date. Example: next_data on
	// day 5 and next_match on day 8 moves the date to 5; equal dates fall through to playing the
	// match.
	if (this.next_data != null && this.next_match != null && this.next_data.data < this.next_match.data)

	{

		if (botNext.button())

		{

		this.forceLoading = true;

		 StartCoroutine(this.playNextRound());

		}

	}

	else if (this.next_match == null)

	{



		// No user match left: a finished competition goes to season end, otherwise the date
		// advances.
		if (botNext.button())

		{

			if (this.finished)

			{

				jumpScene("season_end");

			} else

			{

		this.forceLoading = true;

				StartCoroutine(this.playNextRound());

			}

		}

	}

	else

	{

		if (botNext.button())

		{

			// -1 marks that no first-leg result applies.
			GlobalData.goals_1_ida = -1;

			GlobalData.goals_2_ida = -1;

			Competition comp = Competition.getByPK(database, this.next_match.id_competition, GlobalData.currentcompetition.id);

			// The earlier leg is looked up only when the competition reports
			// esEliminatoriIdaYVuelta and pasarDeRonda for the following round; its goals are
			// stored crossed, goals_2 into goals_1_ida.
			if (comp.esEliminatoriIdaYVuelta() && comp.pasarDeRonda(this.next_match.round+1))

			{

			 	Match pj = this.next_match.getPartidoDeIda(database);

				if (pj != null)

				{

					GlobalData.goals_1_ida = pj.goals_2;

					GlobalData.goals_2_ida = pj.goals_1;

				}

			}



			// GlobalData.team1 is always the user's team. When the user is id_team_2, teams and
			// first-leg goals are swapped. Example: first leg 2-1 gives goals_1_ida=1,
			// goals_2_ida=2, then the swap gives 2 and 1.
			if (this.next_match.id_team_1 == GlobalData.currentcompetition.user_team)

			{

				GlobalData.local_team = 1;

				GlobalData.team1 = this.next_match.team1;

				GlobalData.team2 = this.next_match.team2;

			}

			else

			{

				GlobalData.local_team = 2;

				GlobalData.team1 = this.next_match.team2;

				GlobalData.team2 = this.next_match.team1;

				int aux = GlobalData.goals_1_ida;

				GlobalData.goals_1_ida = GlobalData.goals_2_ida;

				GlobalData.goals_2_ida = aux;

			}

			
			// The user's tactic comes from PlayerPrefs with default "343"; the opponent uses its
			// own stored tactic.
			string lastTactic = UnityEngine.PlayerPrefs.GetString("last_tactic","343");
			
			GlobalData.TacticTeam0 = "newTactics/"+lastTactic;
			GlobalData.TacticTeam1 = "newTactics/" + GlobalData.team2.tactic;
			GlobalData.setDifficult(GlobalData.currentcompetition.dificulty);

			GlobalData.setDuration(GlobalData.currentcompetition.match_time);



			jumpScene("match_preview");

		}

	}

	}

	// Re-enabled so the purchase popup itself stays clickable.
	UnityEngine.GUI.enabled = true;



	if (popupBuyStarPlayer.draw())

	{

	}

}



/// <summary>
/// From the menu state, leaving clears the current competition and returns to competition creation;
/// from any other panel listed, it returns to the menu; other states do nothing.
/// </summary>
public virtual void  goBackState(CompetitionState state)

{

	switch (state)

	{

	case CompetitionState.COMPETITON_MENU:

	    GlobalData.currentcompetition = null;

		GlobalData.state = GameState.NEW_COMPETITION;

		jumpScene("create_competition");

		break;

	case CompetitionState.STANDINGS:

		GlobalData.competition_state = CompetitionState.COMPETITON_MENU;

		break;

	case CompetitionState.LEAGUE:

        GlobalData.competition_state = CompetitionState.COMPETITON_MENU;

        break;

	case CompetitionState.FINALS:

		GlobalData.competition_state = CompetitionState.COMPETITON_MENU;

		break;

	case CompetitionState.CALENDAR:

		GlobalData.competition_state = CompetitionState.COMPETITON_MENU;

		break;

	case CompetitionState.RANKING:

		GlobalData.competition_state = CompetitionState.COMPETITON_MENU;

		break;

	}

}



public override void goBack()

{

	this.goBackState(GlobalData.competition_state);

}



/// <summary>
/// Forwards the callback to the DefaultGUI on the selected panel, then runs the base handler.
/// </summary>
public override void balonesCallback()

{

	this.selected_object.GetComponent<DefaultGUI>().balonesCallback();

	base.balonesCallback();

}

}
