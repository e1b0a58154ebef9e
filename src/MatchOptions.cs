/*
 * Options screen with three selectors: difficulty, match duration and control mode. Their starting
 * values come from PlayerPrefs, or from the current competition when the game state is
 * COMPETITION_SEASON_ENDS. Confirming stores the choices in PlayerPrefs and GlobalData, then
 * leaves according to GlobalData.state. From team selection it also creates and saves a new career
 * competition. The static bFromComp flag tells whether the screen was opened from the competition
 * menu, and it is cleared when the screen leaves that way.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

[System.Serializable]
public class MatchOptions : DefaultGUI
{
	public GUIObject bar;
	public Rect rtitle;
	
	public GUISelect dificultat;
	public GUISelect duracion;
	public GUISelect control;	
	
	
	public GUIObject bot_restore;
	public GUIObject bot_editor;
	
	public GameObject scoreTextPanel;
	public Text scoreTextHint1;
	public Text scoreTextHint2;
	public Text scoreTextHint3;
	
	public static bool bFromComp = false;

	public override void CustomStart()
	{

		title = LocaleManager.getLiteral("Options");
		title_anim = true;
		
		bar = new GUIObject("newGUI/fondo_box", TextAnchor.MiddleCenter, 0, -50, null);
		
		rtitle = new Rect(160*xp,0*yp+bar.rect.yMin,600*xp,40*yp);

		// The defaults are the first difficulty, duration index 1 (5 minutes in the list below)
		// and the first control mode.
		int iDiff = PlayerPrefs.GetInt("DifficultyLevel",0);
		int iDura = PlayerPrefs.GetInt("Duration",1);
		int iCont = PlayerPrefs.GetInt("Control",0);

		float yinc = 60;
		float yss =  120;
		float ycont =  180;



		dificultat = new GUISelect(new Rect(220*xp,bar.rect.yMin+yinc*yp,500*xp,220*yp),new string[]{LocaleManager.getLiteral("easy"),LocaleManager.getLiteral("medium"),LocaleManager.getLiteral("hard")},( GlobalData.state != GameState.COMPETITION_SEASON_ENDS ? iDiff : GlobalData.currentcompetition.dificulty),LocaleManager.getLiteral("Difficulty"));
		duracion = new GUISelect(new Rect(220*xp,bar.rect.yMin+yss*yp,500*xp,220*yp),new string[]{LocaleManager.getLiteral("num_minutes","num","3"),LocaleManager.getLiteral("num_minutes","num","5"),LocaleManager.getLiteral("num_minutes","num","10"),LocaleManager.getLiteral("num_minutes","num","15")},(GlobalData.state != GameState.COMPETITION_SEASON_ENDS? iDura : GlobalData.currentcompetition.match_time),LocaleManager.getLiteral("Match duration"));
		control = new GUISelect(new Rect(220*xp,bar.rect.yMin+ycont*yp,500*xp,220*yp),new string[]{LocaleManager.getLiteral("Normal"),LocaleManager.getLiteral("Kids mode")},(GlobalData.state != GameState.COMPETITION_SEASON_ENDS? iCont : GlobalData.currentcompetition.control),LocaleManager.getLiteral("Game control"));
		
		// Tweens a value from 0 to 1 over one second and passes it to startAnimUpdate so the
		// background box fades in.
		iTween.ValueTo( gameObject, new Hashtable() { { "from", 0.0f }, { "to", 1f }, {"onupdate", "startAnimUpdate" }, { "time", 1 },{"easetype", "easeOutCubic" } } );

		updatedificultyHint();
		
		has_home_button = true;
		hasFooter = true;
		has_bg = false;
		
	}
	
	public virtual void 	startAnimUpdate	(float size)	{
		bar.animAlpha(size);
	}
	
	public override void CustomUpdate()
	{
		
	}
	
	public override void CustomGUI()
	{
		bar.draw();
		GUI.Label(rtitle, LocaleManager.getLiteral("Options"),"centeredlabelwhite");

		// The score hints are refreshed only when the difficulty selector's draw returns true.
		if(dificultat.draw())
			updatedificultyHint();
		duracion.draw();
		control.draw();
	}

	public override void CustomPostGUI()
	{
		if (botPrevCancel.button())
			goBack();
		
		if (botNextOK.button())
		{
			// Settings are saved before any branch runs, so every exit through OK keeps them.
			saveState();
			fireButtonAnim("next",botNext.rect);
			
			if (GlobalData.state == GameState.FRIENDLY_MATCH_PREVIEW)
				jumpScene("match_preview");
			else if (GlobalData.state == GameState.FREE_PLAY)
			{
				  jumpScene("main_menu");
				   	GlobalData.state = GameState.DEFAULT; 
			} else if (GlobalData.state == GameState.SELECT_TEAM ) {
			    // New career game
			    Missions.addMission(Missions.create_competition, 1);
			    // The chosen values go into the competition before createYear and save run.
			    GlobalData.currentcompetition.dificulty = dificultat.selectval;
			    GlobalData.currentcompetition.match_time = duracion.selectval;
			    GlobalData.currentcompetition.control   = control.selectval;
			    GlobalData.currentcompetition.season = 0;
			    GlobalData.currentcompetition.createYear(database, true, null);
			    GlobalData.currentcompetition.save(database);
			    GlobalData.currentcompetition.loadCompetitions(database);

			    GlobalData.state = GameState.COMPETITION_SEASON_ENDS;
			    jumpScene("competition_menu");

			} else if (GlobalData.state == GameState.COMPETITION_SEASON_ENDS) {
			    // Reached from the competition menu, the changes are written to the running
			    // competition. Otherwise the user returns to the match preview without changing
			    // the competition.
			    if( bFromComp){
				GlobalData.currentcompetition.dificulty = dificultat.selectval;
				GlobalData.currentcompetition.match_time = duracion.selectval;
				GlobalData.currentcompetition.control   = control.selectval;
				GlobalData.currentcompetition.save(database);
				bFromComp = false;
				jumpScene("competition_menu"); // they were already in the competition menu
			    }
			    else{
				// they just dropped in between...
				jumpScene("match_preview");
			    }
			}
		}
	}
	
	public override void goBack()
	{
		fireButtonAnim("prev",botPrev.rect);

		if (GlobalData.state == GameState.FRIENDLY_MATCH_PREVIEW)
			jumpScene("match_preview");
		else if (GlobalData.state == GameState.FREE_PLAY)
		{

			jumpScene("main_menu");
			// Only the free-play path saves the settings when going back. The other back paths
			// drop the choices.
			saveState ();
		   	GlobalData.state = GameState.DEFAULT; 
		}
		else if (GlobalData.state == GameState.COMPETITION_SEASON_ENDS)
		{
		    if( bFromComp){
			bFromComp = false;
			jumpScene("competition_menu");
		    }else{
			jumpScene("match_preview");
		    }
		}
		else if (GlobalData.state == GameState.SELECT_TEAM)
			jumpScene("select_team");
	}	
	
	public virtual void saveState()
	{	
		PlayerPrefs.SetInt("DifficultyLevel",dificultat.selectval);
		PlayerPrefs.SetInt("Duration",duracion.selectval);
		PlayerPrefs.SetInt("Control",control.selectval);
		PlayerPrefs.Save();
		
		GlobalData.setDifficult(dificultat.selectval);
        GlobalData.setDuration(duracion.selectval);
		GlobalData.setControl(control.selectval);
	}

	/// <summary>
	/// Maps difficulty to the points for a win, the points for a draw and the minimum goal
	/// difference shown as hints. Medium (1), for example, gives 4, 2 and 2, and any other value
	/// leaves all three at 0. The panel is shown only when GlobalData.MATCH_EVENTO is set.
	/// </summary>
	public virtual void updatedificultyHint(){
		
		int ganar_partido = 0;
		int empatar_partido = 0;
		int dif_goles_min = 0;
		
		if(dificultat.selectval==0){
			ganar_partido=3;
			empatar_partido=1;
			dif_goles_min = 1;
		}else if(dificultat.selectval==1){
			ganar_partido=4;
			empatar_partido=2;
			dif_goles_min = 2;
		}else if(dificultat.selectval==2){
			ganar_partido=6;
			empatar_partido=3;
			dif_goles_min = 3;
		}
		
		scoreTextHint1.text = LocaleManager.getLiteral("ganar_partido_evento","xx",ganar_partido.ToString());
		
		scoreTextHint2.text = LocaleManager.getLiteral("empatar_partido_evento","xx",empatar_partido.ToString());
		
		scoreTextHint3.text = LocaleManager.getLiteral("dif_goles_evento","xx",dif_goles_min.ToString());
		
			if(GlobalData.MATCH_EVENTO)
				scoreTextPanel.SetActive(true);
			else
				scoreTextPanel.SetActive(false);


	}

}
