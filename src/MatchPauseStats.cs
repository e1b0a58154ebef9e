/*
 * Shows the pause and end-of-match screen: a statistics table or a running list of goals for both
 * teams, plus buttons to leave, replay, continue or buy extra time. CustomStart lays out every
 * rect and control relative to the central box, and must run before the draw methods because they
 * use the objects it creates. CustomGUI draws the main panel each frame according to state, and
 * CustomPostGUI then draws the navigation buttons and the exit confirmation popup on top. All
 * figures are read from GlobalData, and the screen reports back only by setting GlobalData flags
 * such as closeGame, gotoReplay, pause_menu_continue, pause_menu_cancel and extraTimeState.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MatchPauseStats : DefaultGUI {
public GUIObject box;
public GUIObject[] guiteams;
public GUIObject escudo1;
public GUIObject escudo2;
public Rect local_team_rect;
public Rect visit_team_rect;
public Rect goles_rect;
public Rect tiros_rect;
public Rect pases_rect;
public Rect fuera_juego_rect;
public Rect corners_rect;
public Rect faltas_rect;
public Rect tarj_amarillas_rect;
public Rect tarj_rojas_rect;
public Rect posesion_rect;
public Rect goles_local_rect;
public Rect tiros_local_rect;
public Rect pases_local_rect;
public Rect fuera_juego_local_rect;
public Rect corners_local_rect;
public Rect faltas_local_rect;
public Rect tarj_amarillas_local_rect;
public Rect tarj_rojas_local_rect;
public Rect posesion_local_rect;
public Rect goles_visit_rect;
public Rect tiros_visit_rect;
public Rect pases_visit_rect;
public Rect fuera_juego_visit_rect;
public Rect corners_visit_rect;
public Rect faltas_visit_rect;
public Rect tarj_amarillas_visit_rect;
public Rect tarj_rojas_visit_rect;
public Rect posesion_visit_rect;
public GUIObject botongoals;
public GUIObject botonstats;
public GUIObject botonvideo;
public GUIObject botonmore;
public GUIPopUp popSell;
[System.NonSerialized] public static bool sellPopupOn;     // With this we make it so the status isn't modified with backups.
public float shrink;
public Rect res_rect;
public Rect goal_local_rect;
public Rect goal_visit_rect;
/// <summary>
/// Which panel CustomGUI shows: 0 the statistics table, 1 the goal list; set by the two tab
/// buttons.
/// </summary>
public int state;
/// <summary>
/// realtimeSinceStartup stamp taken in CustomStart; CustomUpdate compares against it to set
/// interShown 3 seconds later.
/// </summary>
public float timeToInterstitial;
public bool interShown;
public GUIObject botRestart;
public GUIObject botReplay;
private GUIPopupIAP popupExtraTime;
/// <summary>
/// Static, so shared by every instance and rebuilt each time CustomStart runs.
/// </summary>
[System.NonSerialized] protected static GUIObject goldenBallIcon;
[System.NonSerialized] protected static GUILabel goldenBall;

public MatchPauseStats() {
	shrink = 50;
}


public override void CustomStart () {
	// sellPopupOn is static and the pause flags live in GlobalData, so they are cleared here;
	// otherwise an exit popup or answer from an earlier pause would carry over.
	sellPopupOn = false;
	GlobalData.pause_menu_cancel = false;
	GlobalData.pause_menu_continue = false;
	has_home_button = false;
	hasFooter = true;
	box = new GUIObject("newGUI/fons_matchstats",TextAnchor.MiddleCenter , 0, -30, null);
	// box.rect.yMin/yp turns the box top back into the same unscaled units as the literal offsets,
	// so the crests sit 45 above the box and 285 to either side of centre.
	escudo1 = new GUIObject(GlobalData.team1.getEscudoURL(), TextAnchor.UpperCenter, -285, box.rect.yMin/yp-45, null);
	escudo2 = new GUIObject(GlobalData.team2.getEscudoURL(), TextAnchor.UpperCenter, 285, box.rect.yMin/yp-45, null);
	// Table rects are offsets from the box corner scaled by xp and yp. Columns sit at x -20 for
	// home values, 220 for row titles and 460 for away values. Rows step by 30 from y -70 to 170,
	// giving nine rows, so one row offset lines up across all three columns.
	local_team_rect = new Rect(box.rect.xMin + 110*xp, box.rect.yMin + -128*yp, 300*xp, 300*yp);
	visit_team_rect = new Rect(box.rect.xMax - 410*xp, box.rect.yMin + -128*yp, 300*xp, 300*yp);
	goles_rect = new Rect(box.rect.xMin + 220*xp, box.rect.yMin + -70*yp, 250*xp, 300*yp);
	tiros_rect = new Rect(box.rect.xMin + 220*xp, box.rect.yMin + -40*yp, 250*xp, 300*yp);
	pases_rect = new Rect(box.rect.xMin + 220*xp, box.rect.yMin + -10*yp, 250*xp, 300*yp);
	fuera_juego_rect = new Rect(box.rect.xMin + 220*xp, box.rect.yMin + 20*yp, 250*xp, 300*yp);
	corners_rect = new Rect(box.rect.xMin + 220*xp, box.rect.yMin + 50*yp, 250*xp, 300*yp);
	faltas_rect = new Rect(box.rect.xMin + 220*xp, box.rect.yMin + 80*yp, 250*xp, 300*yp);
	tarj_amarillas_rect = new Rect(box.rect.xMin + 220*xp, box.rect.yMin + 110*yp, 250*xp, 300*yp);
	tarj_rojas_rect = new Rect(box.rect.xMin + 220*xp, box.rect.yMin + 140*yp, 250*xp, 300*yp);
	posesion_rect = new Rect(box.rect.xMin + 220*xp, box.rect.yMin + 170*yp, 250*xp, 300*yp);
	goles_local_rect = new Rect(box.rect.xMin + -20*xp, box.rect.yMin + -70*yp, 250*xp, 300*yp);
	tiros_local_rect = new Rect(box.rect.xMin + -20*xp, box.rect.yMin + -40*yp, 250*xp, 300*yp);
	pases_local_rect = new Rect(box.rect.xMin + -20*xp, box.rect.yMin + -10*yp, 250*xp, 300*yp);
	fuera_juego_local_rect = new Rect(box.rect.xMin + -20*xp, box.rect.yMin + 20*yp, 250*xp, 300*yp);
	corners_local_rect = new Rect(box.rect.xMin + -20*xp, box.rect.yMin + 50*yp, 250*xp, 300*yp);
	faltas_local_rect = new Rect(box.rect.xMin + -20*xp, box.rect.yMin + 80*yp, 250*xp, 300*yp);
	tarj_amarillas_local_rect = new Rect(box.rect.xMin + -20*xp, box.rect.yMin + 110*yp, 250*xp, 300*yp);
	tarj_rojas_local_rect = new Rect(box.rect.xMin + -20*xp, box.rect.yMin + 140*yp, 250*xp, 300*yp);
	posesion_local_rect = new Rect(box.rect.xMin + -20*xp, box.rect.yMin + 170*yp, 250*xp, 300*yp);
	goles_visit_rect = new Rect(box.rect.xMin + 460*xp, box.rect.yMin + -70*yp, 250*xp, 300*yp);
	tiros_visit_rect = new Rect(box.rect.xMin + 460*xp, box.rect.yMin + -40*yp, 250*xp, 300*yp);
	pases_visit_rect = new Rect(box.rect.xMin + 460*xp, box.rect.yMin + -10*yp, 250*xp, 300*yp);
	fuera_juego_visit_rect = new Rect(box.rect.xMin + 460*xp, box.rect.yMin + 20*yp, 250*xp, 300*yp);
	corners_visit_rect = new Rect(box.rect.xMin + 460*xp, box.rect.yMin + 50*yp, 250*xp, 300*yp);
	faltas_visit_rect = new Rect(box.rect.xMin + 460*xp, box.rect.yMin + 80*yp, 250*xp, 300*yp);
	tarj_amarillas_visit_rect = new Rect(box.rect.xMin + 460*xp, box.rect.yMin + 110*yp, 250*xp, 300*yp);
	tarj_rojas_visit_rect = new Rect(box.rect.xMin + 460*xp, box.rect.yMin + 140*yp, 250*xp, 300*yp);
	posesion_visit_rect = new Rect(box.rect.xMin + 460*xp, box.rect.yMin + 170*yp, 250*xp, 300*yp);
	botonstats = new GUIObject(LocaleManager.getLiteral("STATS"), TextAnchor.UpperCenter, -100, box.rect.yMin / yp - 45, default_skin.GetStyle("buttontactic_select"));
	botongoals = new GUIObject(LocaleManager.getLiteral("GOALS"), TextAnchor.UpperCenter, 100, box.rect.yMin / yp - 45, default_skin.GetStyle("buttontactic"));
	botonvideo = new GUIObject(LocaleManager.getLiteral("share_video"), TextAnchor.UpperCenter, -100, box.rect.yMax/yp + 20, default_skin.GetStyle("buttontactic"));
	botonmore = new GUIObject(LocaleManager.getLiteral("extra_time"), TextAnchor.UpperCenter, 100, box.rect.yMax/yp + 20, default_skin.GetStyle("buttontactic"));
	// Goal-list rects start on the first table row; CustomGUI moves their y for each goal.
	res_rect = new Rect(box.rect.xMin + 220*xp, box.rect.yMin + -70*yp, 250*xp, 300*yp);
	goal_local_rect = new Rect(box.rect.xMin + 10*xp, box.rect.yMin + -70*yp, 250*xp, 300*yp);
	goal_visit_rect = new Rect(box.rect.xMin + 430*xp, box.rect.yMin + -70*yp, 250*xp, 300*yp);
	popSell = new GUIPopUp((LocaleManager.getLiteral("End_match")), LocaleManager.getLiteral("Sure_to_delete_game"),LocaleManager.getLiteral("YES"),LocaleManager.getLiteral("NO"), false);
	botRestart = new GUIObject("newGUI/boto_return", TextAnchor.LowerLeft, 95, 10, null);
	botReplay = new GUIObject("newGUI/boto_replay", TextAnchor.LowerRight, 100, 10, null);
	// Placeholder with empty texts, so that CustomGUI can read visible and draw it before the
	// extra-time button has made a real popup.
	popupExtraTime = new GUIPopupIAP(this, "", "", "0", "coins", "inapp/editor", false);
	goldenBallIcon = new DefaultGUI.GUIObject("newGUI/fondo_balones", TextAnchor.UpperRight, 8, 15, null);
	// The balance text is built from golden_balls once, here. Its position comes from the
	// inherited user-bar icon rect, converted back to unscaled units, with the width trimmed by
	// 45.
	goldenBall = new DefaultGUI.GUILabel(TextAnchor.UpperLeft, DefaultGUI.formatNumber("" + GlobalData.golden_balls), "rightlabelblack", DefaultGUI.userBarGoldenBallIcon.rect.xMin/xp, DefaultGUI.userBarGoldenBallIcon.rect.yMin/yp+2, DefaultGUI.userBarGoldenBallIcon.rect.width/xp-45, DefaultGUI.userBarGoldenBallIcon.rect.height/yp);
	// realtimeSinceStartup keeps advancing while Time.timeScale is zero, so the delay below still
	// counts during a pause.
	timeToInterstitial = Time.realtimeSinceStartup;
	interShown = false;
}


public override void CustomUpdate () {
	// Marks the interstitial as due once 3 real seconds have passed since CustomStart, but only
	// while the match is still running; the next button clears it again.
	if(!GlobalData.endGameState && !interShown && (Time.realtimeSinceStartup - timeToInterstitial) >= 3.0f)
		interShown = true;
		
	// Leaves for select_cards once the close has been requested and has finished; the jumpingScene
	// check stops a second jump on later frames.
	if(GlobalData.closeGame && GlobalData.gameClosed && !jumpingScene) {
		jumpScene("select_cards");
	}
}


public override void CustomGUI () {
	// Nothing is drawn once a scene change has started.
	if(jumpingScene)
		return;
	
	// While the extra-time popup is open, every control drawn before it is disabled; GUI.enabled
	// is restored just before the popup itself is drawn, so the popup stays usable.
	if(popupExtraTime.visible)
		GUI.enabled = false;

	// After the next button has closed an ended match, only the loading indicator is drawn.
	if(GlobalData.endCloseGameState)
		showLoading();
	else {

		box.draw();
		
		// With the exit popup open, everything drawn after the box background is disabled until
		// the reset further down.
		if(sellPopupOn)
			GUI.enabled = false;
		escudo1.drawShrink(25);
		escudo2.drawShrink(25);
		GUI.Label (local_team_rect, GlobalData.team1.name, "leftlabelwhite");
		GUI.Label (visit_team_rect, GlobalData.team2.name, "rightlabelwhite");

		if(state == 0) { // First state, the stats
			// Five stripes spaced about 61 apart give the nine-row table its banding.
			drawPijama(box.rect.x + 10*xp, box.rect.y + 62*yp, box.rect.width-20*xp, 30*yp);
			drawPijama(box.rect.x + 10*xp, box.rect.y + 123*yp, box.rect.width-20*xp, 30*yp);
			drawPijama(box.rect.x + 10*xp, box.rect.y + 184*yp, box.rect.width-20*xp, 30*yp);
			drawPijama(box.rect.x + 10*xp, box.rect.y + 244*yp, box.rect.width-20*xp, 30*yp);
			drawPijama(box.rect.x + 10*xp, box.rect.y + 304*yp, box.rect.width-20*xp, 30*yp);
			
			GUI.Label (goles_rect, LocaleManager.getLiteral("Goals"), "centeredlabel");
			GUI.Label (tiros_rect, LocaleManager.getLiteral("Shots"), "centeredlabel");
			GUI.Label (pases_rect, LocaleManager.getLiteral("Passes_completed"), "centeredlabel");
			GUI.Label (fuera_juego_rect, LocaleManager.getLiteral("Offsides"), "centeredlabel");
			GUI.Label (corners_rect, LocaleManager.getLiteral("Corners"), "centeredlabel");
			GUI.Label (faltas_rect, LocaleManager.getLiteral("Faults"), "centeredlabel");
			GUI.Label (tarj_amarillas_rect, LocaleManager.getLiteral("Yellow_cards"), "centeredlabel");
			GUI.Label (tarj_rojas_rect, LocaleManager.getLiteral("Red_cards"), "centeredlabel");
			GUI.Label (posesion_rect, LocaleManager.getLiteral("Possession"), "centeredlabel");
			
			// Possession is shown as each side's share of the two raw totals: 30 and 70 give 30%
			// and 70%, and 1 and 2 give 33% and 67% after rounding. With a zero total or a
			// negative value, both sides fall back to 50%, which also avoids dividing by zero.
			float totalPos = GlobalData.team1.possession+GlobalData.team2.possession;
			
			float team1Pos = 50;
			float team2Pos = 50;
			if( (totalPos > 0) && (GlobalData.team1.possession>=0) && (GlobalData.team2.possession>=0)) {
				team1Pos = Mathf.Round(GlobalData.team1.possession *100/ totalPos);
				team2Pos = Mathf.Round(GlobalData.team2.possession *100/ totalPos);
			}
			
			GUI.Label (goles_local_rect, GlobalData.team1.goals + "", "centeredlabel");
			// The shots cell shows gateShots over totalShots, such as "3/7".
			GUI.Label (tiros_local_rect, GlobalData.team1.gateShots + "/" + GlobalData.team1.totalShots, "centeredlabel");
			GUI.Label (pases_local_rect, GlobalData.team1.successfullPasses + "", "centeredlabel");
			GUI.Label (fuera_juego_local_rect, GlobalData.team1.outsides + "", "centeredlabel");
			GUI.Label (corners_local_rect, GlobalData.team1.corners + "", "centeredlabel");
			GUI.Label (faltas_local_rect, GlobalData.team1.faults + "", "centeredlabel");
			GUI.Label (tarj_amarillas_local_rect, GlobalData.team1.yellowCards + "", "centeredlabel");
			GUI.Label (tarj_rojas_local_rect, GlobalData.team1.redCards + "", "centeredlabel");
			GUI.Label (posesion_local_rect, team1Pos + "%", "centeredlabel");

			GUI.Label (goles_visit_rect, GlobalData.team2.goals + "", "centeredlabel");
			GUI.Label (tiros_visit_rect, GlobalData.team2.gateShots + "/" + GlobalData.team2.totalShots, "centeredlabel");
			GUI.Label (pases_visit_rect, GlobalData.team2.successfullPasses + "", "centeredlabel");
			GUI.Label (fuera_juego_visit_rect, GlobalData.team2.outsides + "", "centeredlabel");
			GUI.Label (corners_visit_rect, GlobalData.team2.corners + "", "centeredlabel");
			GUI.Label (faltas_visit_rect, GlobalData.team2.faults + "", "centeredlabel");
			GUI.Label (tarj_amarillas_visit_rect, GlobalData.team2.yellowCards + "", "centeredlabel");
			GUI.Label (tarj_rojas_visit_rect, GlobalData.team2.redCards + "", "centeredlabel");
			GUI.Label (posesion_visit_rect, team2Pos + "%", "centeredlabel");

		
		} else if(state == 1) { // second state, the goals 
			int i;
			// Running score, with index 0 counting home goals and index 1 away goals. Each goal
			// increments its team's count before its row is drawn, so teams 0, 1, 0 produce rows
			// 1-0, 1-1 and 2-1.
			int[] homegoals = new int[] { 0, 0 };
			i = 0;
			// Lists at most the first ten stored goals. stats_goals_teams and stats_goals_player
			// are read at the same index, so they must be at least as long as stats_goals_minutes
			// for those rows.
			while( (i<GlobalData.stats_goals_minutes.Length) && (i < 10) ) {
				// Every even row gets a stripe, 30 units per row starting at offset 62.
				if(i%2 == 0)
					drawPijama(box.rect.x + 10*xp, box.rect.y + ((62+i*30))*yp, box.rect.width-20*xp, 30*yp);
				homegoals[GlobalData.stats_goals_teams[i]]++;
				
				// Each row sits 30 units below the previous one, matching the table rows: i = 3
				// gives -70 + 90 = 20, the fourth row.
				res_rect.y = box.rect.yMin + (-70+(30*i))*yp;
				goal_local_rect.y = res_rect.y;
				goal_visit_rect.y = res_rect.y;
				GUI.Label (res_rect, homegoals[0] + "-" + homegoals[1], "centeredlabel");
				string player_name = "";
				string ownGoalStr = "";
				
				// The goal is written in the scoring team's column. A negative player index marks
				// an own goal, and the name is then taken from the other team at the negated
				// index: a home goal with player -3 shows team2.players[3] with the own_goal
				// suffix.
				if(GlobalData.stats_goals_teams[i] == 0) {
					if(GlobalData.stats_goals_player[i]>=0) {
						player_name = GlobalData.team1.players[GlobalData.stats_goals_player[i]].name;
					}else{
						ownGoalStr = " ("+LocaleManager.getLiteral("own_goal")+")";
						player_name = GlobalData.team2.players[-GlobalData.stats_goals_player[i]].name;
					}
					// The stored minute value is divided by 60 before it is shown with a minute
					// mark.
					GUI.Label (goal_local_rect, Player.ShortenName(player_name)+ownGoalStr +" ("+(GlobalData.stats_goals_minutes[i] / 60)+"')", "centeredlabel");
				}else{
					if(GlobalData.stats_goals_player[i]>=0) {
						player_name = GlobalData.team2.players[GlobalData.stats_goals_player[i]].name;
					}else{
						ownGoalStr = " ("+LocaleManager.getLiteral("own_goal")+")";
						player_name = GlobalData.team1.players[-GlobalData.stats_goals_player[i]].name;
					}
					GUI.Label (goal_visit_rect, Player.ShortenName(player_name)+ownGoalStr+" ("+(GlobalData.stats_goals_minutes[i] / 60)+"')", "centeredlabel");
				}
				
				i++;
			}
			
			
			
		}
		
		// The two tab buttons switch state and swap the selected style, so the active tab is
		// highlighted.
		if(botongoals.button()) {
			state = 1;
			botonstats.st = default_skin.GetStyle("buttontactic");
			botongoals.st = default_skin.GetStyle("buttontactic_select");
		}
		if(botonstats.button()) {
			state = 0;
			botonstats.st = default_skin.GetStyle("buttontactic_select");
			botongoals.st = default_skin.GetStyle("buttontactic");
		}
		// && short-circuits, so botonmore.button() is only called once the match has ended without
		// a home win, as at 1-1 or 0-2. The popup is tagged compra_minutos_partido, the tag
		// balonesCallback checks.
		if(GlobalData.endGameState && (GlobalData.team1.goals <= GlobalData.team2.goals) && botonmore.button()) {
			popupExtraTime = popupBalonesRich(Coins.compra_minutos_partido, "compra_minutos_partido", 0, "coins", "inapp/extratime", "", false);
		}

		goldenBallIcon.draw();
		goldenBall.draw();

		// Re-enables controls for the popup and for anything drawn later.
		GUI.enabled = true;

		popupExtraTime.draw();
	}
}


public override void CustomPostGUI () {
	if(jumpingScene)
		return;
	
	// If the continue flag was raised while the exit popup was open, the popup is dropped.
	if(sellPopupOn) {
		GUI.enabled = false;
		if(GlobalData.pause_menu_continue)
			sellPopupOn = false;
	}
		
	// Exit, debug restart and replay are offered only while the match is running.
	if(!GlobalData.endGameState) {
		if(botPrevCancel.button())
			sellPopupOn = true;
		
		// Restart only exists in the debug game state; it requests the close that CustomUpdate
		// waits on.
		if(GlobalData.state == GameState.stateDebug && botRestart.button()) {
			GlobalData.closeGame = true;
		}
		if(botReplay.button()) {
			GlobalData.gotoReplay = true;
		}
	}
	
	// Next acts only while GlobalData.pauseState is set. For an ended match it starts the close
	// and shows loading; otherwise it shows the interstitial. Either way it raises
	// pause_menu_continue and closes the exit popup.
	if(botNext.button() && GlobalData.pauseState) {
		interShown = false;
		
		if(GlobalData.endGameState) {
			GlobalData.endCloseGameState = true;
			showLoading();
		} else {
			InterstialManager.showInterstitial(InterstialManager.KeyPoint.MatchStatsClose);
		}
		
		GlobalData.pause_menu_continue = true;
		sellPopupOn = false;

	}
	
	// The exit popup is drawn last and re-enabled, so it stays clickable above the disabled
	// buttons. Yes requests cancelling the match and forces loading; No just closes the popup.
	if(sellPopupOn) {
		GUI.enabled = true;
		popSell.draw();
		if(popSell.buttonOK()) {
			GlobalData.pause_menu_cancel = true;
			forceLoading = true;
			InterstialManager.showInterstitial(InterstialManager.KeyPoint.GoBackToSelectGame);
		}
		if(popSell.buttonNO())
			sellPopupOn = false;			
	}	
	
}


public override void buttonUpdate (Rect r) {
	base.buttonUpdate(r);
}


/// <summary>
/// Empty override, so the inherited back action does nothing on this screen.
/// </summary>
public override void goBack () {}

/// <summary>
/// Called from balonesCallback when the popup that finished was the extra-time offer; it only
/// raises the flag.
/// </summary>
public virtual void extraTime() {
	GlobalData.extraTimeState = true;
}

public override void balonesCallback() {
	// Matches the tag passed to popupBalonesRich for the extra-time offer; the base handler runs
	// afterwards in every case.
	if(referer_popGoldenBalls=="compra_minutos_partido")
		extraTime();
	
	base.balonesCallback();
}

}
