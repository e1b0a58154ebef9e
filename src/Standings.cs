/*
 * Shows the league table for the current saved game as a list that can be dragged to scroll.
 * CustomStart loads the user's team and league, sets the viewport and the column headers, and
 * calls getStandings, which queries league_groups and builds one crest and nine labels per row.
 * CustomUpdate turns mouse drags into scrollPositionY, with a fling that decays after release.
 * CustomGUI draws the rows inside the scroll view, marks the user's row, and then draws the fixed
 * headers. getStandings must run after scrollRectY is set, because every column position is a
 * fraction of its width.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using System;


[System.Serializable]
public class Standings : DefaultGUI {
		
	/// <summary>
	/// Row pitch in unscaled units: row i sits at height*i, and the crests, labels, stripes and
	/// content height all use this value.
	/// </summary>
	public float height= 50;
	
	
	public Team team;
	
	public Competition league;
	public Competition league_champions;
	
	
	/// <summary>
	/// Index of the user's team in standings.Rows, or -1 until getStandings finds it; CustomGUI
	/// places the green highlight from it.
	/// </summary>
	public int my_team= -1;
		
	public GUIObject[] escudo;
	
	CompetitionState default_standings_state= CompetitionState.default_state;
	
	/// <summary>
	/// Per-row label arrays, indexed like standings.Rows and rebuilt together by getStandings.
	/// </summary>
	GUILabel[] tit_pos;
	GUILabel[] tit_team;
	GUILabel[] tit_points;
	GUILabel[] tit_gp;
	GUILabel[] tit_gw;
	GUILabel[] tit_gd;
	GUILabel[] tit_gl;
	GUILabel[] tit_gs;
	GUILabel[] tit_ga;
	
	
	/// <summary>
	/// Column headers, drawn after the scroll view ends so they stay fixed while the rows move.
	/// </summary>
	GUILabel nameTH;
	GUILabel pointsTH;
	GUILabel gpTH;
	GUILabel gwTH;
	GUILabel gdTH;
	GUILabel glTH;
	GUILabel gsTH;
	GUILabel gaTH;	
	
	DataTable standings;

	/// <summary>
	/// scrollStartY is the mouse y minus the scroll offset at press time, so a drag moves the
	/// content by exactly the pointer's travel.
	/// </summary>
	public Vector2 scrollPositionY;
	public float scrollStartY;
	bool scrollingY;
	/// <summary>
	/// Last drag speed in pixels per second, reused after release for the fling.
	/// </summary>
	float scroll_speedY;
	
	/// <summary>
	/// scrollRectY is the on-screen viewport; scrollRectY2 is the content rectangle, sized by
	/// getStandings to fit every row.
	/// </summary>
	Rect scrollRectY;
	Rect scrollRectY2;

	public override void CustomStart (){
		
		GlobalData.currentcompetition.loadCompetitions(database);
		has_home_button= false;
		has_bg= true;
		
		team= Team.loadTeam(database,GlobalData.currentcompetition.user_team);
		team.loadAllPlayers(database, GlobalData.currentcompetition.id);
		
		league= Competition.getByPK(database, GlobalData.currentcompetition.id_competition);
		// The parent competition is loaded only when the league names one, that is when
		// parent_competition is above 0.
		if(league.parent_competition>0) league_champions= Competition.getByPK(database, league.parent_competition);
		
		// The viewport starts right of the side menu plus one margin and three margins below the
		// header bar, and its height leaves room for the footer and four margins.
		scrollRectY= new Rect((competition_menu_width+competition_menu_margin)*xp, headerBar1.rect.yMax+competition_menu_margin*yp*3, Screen.width-(competition_menu_width+competition_menu_margin*2)*xp, Screen.height-headerBar1.rect.yMax-footerBar.rect.height-4*competition_menu_margin*yp);
		
		// This must follow scrollRectY, since getStandings places each column as a fraction of
		// scrollRectY.width.
		getStandings();
		nameTH= new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral(league.name).ToUpper(),"leftlabelred", (scrollRectY.xMin/xp)+15,(scrollRectY.yMin/yp)-competition_menu_margin*2,295,35);
		// Headers use the same width fractions as the row labels (0.525 to 0.885 in steps of
		// 0.06), but add scrollRectY.xMin because they are drawn in screen space rather than
		// inside the scroll view.
		gpTH= new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral("gp"),"centeredlabelred", (scrollRectY.xMin+(scrollRectY.width*0.525f))/xp, nameTH.rect.yMin/yp,50,35);
		gwTH= new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral("gw"),"centeredlabelred", (scrollRectY.xMin+(scrollRectY.width*0.585f))/xp, nameTH.rect.yMin/yp,50,35);
		gdTH= new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral("gd"),"centeredlabelred", (scrollRectY.xMin+(scrollRectY.width*0.645f))/xp, nameTH.rect.yMin/yp,50,35);
		glTH= new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral("gl"),"centeredlabelred", (scrollRectY.xMin+(scrollRectY.width*0.705f))/xp, nameTH.rect.yMin/yp,50,35);
		gsTH= new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral("gs"),"centeredlabelred", (scrollRectY.xMin+(scrollRectY.width*0.765f))/xp, nameTH.rect.yMin/yp,50,35);
		gaTH= new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral("ga"),"centeredlabelred", (scrollRectY.xMin+(scrollRectY.width*0.825f))/xp, nameTH.rect.yMin/yp,50,35);
		pointsTH= new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral("pts"),"centeredlabelred", (scrollRectY.xMin+(scrollRectY.width*0.885f))/xp, nameTH.rect.yMin/yp,50,35);

		// With both a national and an international league in the save, the champions state
		// becomes the default once the international competition's fase is above 1.
		if(GlobalData.currentcompetition.hasNationalLeague() && GlobalData.currentcompetition.hasInternationalLeague()){
			
			SavedGameCompetitions sgc= GlobalData.currentcompetition.getInternationalLeague();
			if(sgc.fase>1) default_standings_state= CompetitionState.champions_standings_state;
			
		}
		
	}
	
	public override void CustomUpdate (){
		
		// A press stores the offset: press at y=300 with scroll y=100 gives scrollStartY=200, and
		// dragging to y=350 then sets scroll y to 150.
		if(Input.GetMouseButtonDown(0)){
			scrollingY= true;
			scrollStartY= Input.mousePosition.y-scrollPositionY.y;
			
		}
		
		float lastPos;
		
		if(scrollingY){
			if(Input.GetMouseButton(0)){
				
				lastPos= scrollPositionY.y;
				scrollPositionY.y= Input.mousePosition.y-scrollStartY;
				// Speed is the change this frame divided by the frame time, so it keeps the pace
				// of the last drag frame for the fling.
				scroll_speedY= (scrollPositionY.y-lastPos)/Time.deltaTime;
			}else{
				scrollingY= false;
			}
		}else if(Mathf.Abs(scroll_speedY)>0.01f){
			scroll_speedY*=0.9f;
			scrollPositionY.y+= scroll_speedY*Time.deltaTime;
		}else scroll_speedY=0;
		
	}
	
	public override void CustomGUI() {

		// BeginScrollView returns the offset it used, which replaces the value CustomUpdate wrote.
		scrollPositionY= GUI.BeginScrollView(scrollRectY, scrollPositionY, scrollRectY2);
		
		if(!(standings==null)){
				
			Color mark_actual= Color.green;
			mark_actual.a= 0.3f;
			
			drawPijama(0,(height*my_team-2)*yp, scrollRectY.width, 50*yp,mark_actual);
			
			for(int i=0; i<standings.Rows.Count; i++){
				
				// Even rows get a stripe, giving alternating bands under the labels.
				if(i%2==0) drawPijama(0,(height*i-2)*yp, scrollRectY.width, 50*yp);
				
				escudo[i].drawShrink(49);
				tit_pos[i].draw();
				tit_team[i].draw();
				tit_points[i].draw();
				tit_gp[i].draw();
				tit_gw[i].draw();
				tit_gd[i].draw();
				tit_gl[i].draw();
				tit_gs[i].draw();
				tit_ga[i].draw();

			}

		}

		GUI.EndScrollView();
		
		nameTH.draw();
		pointsTH.draw();
		gpTH.draw();
		gwTH.draw();
		gdTH.draw();
		glTH.draw();
		gsTH.draw();
		gaTH.draw();

	}
	
	void getStandings(){
		
		// Rows come back already ranked by points, then goal difference, then goals scored, all
		// descending, so row i is table position i+1.
		standings=database.ExecuteQuery("select * from league_groups where id_saved_game="+GlobalData.currentcompetition.id+" and id_competition="+GlobalData.currentcompetition.id_competition+" order by points desc, (goals_favour-goals_against) desc, goals_favour desc;");
		
		escudo= new GUIObject[standings.Rows.Count];
		
		tit_pos= new GUILabel[standings.Rows.Count];
		tit_team= new GUILabel[standings.Rows.Count];
		tit_points= new GUILabel[standings.Rows.Count];
		tit_gp= new GUILabel[standings.Rows.Count];
		tit_gw= new GUILabel[standings.Rows.Count];
		tit_gd= new GUILabel[standings.Rows.Count];
		tit_gl= new GUILabel[standings.Rows.Count];
		tit_gs= new GUILabel[standings.Rows.Count];
		tit_ga= new GUILabel[standings.Rows.Count];
		
		// This local shadows the team field, which keeps the user's team loaded in CustomStart.
		Team team=null;
		
		for(int i=0; i<standings.Rows.Count; i++){
			
			team= Team.loadTeam(database,int.Parse(standings.Rows[i]["id_team"]));
			
			if(team.id == GlobalData.currentcompetition.user_team) my_team=i;
			
			// The crest is offset -40 in y from the row line, while the labels sit at +5.
			escudo[i]= new GUIObject(team.getEscudoURL(),TextAnchor.UpperLeft, -5, (-40+height*i), null);
			
			// Positions come from the row index, so teams with equal points, goal difference and
			// goals keep the query's order.
			tit_pos[i]= new GUILabel(TextAnchor.UpperLeft, string.Empty+(i+1), "centeredlabel", ((scrollRectY.width*0.01f)/xp), 5+height*i, 35, 35);
			tit_team[i]= new GUILabel(TextAnchor.UpperLeft, team.name.ToString(),"leftlabelblack", (scrollRectY.width*0.12f)/xp, 5+height*i, 250, 35);
			
			tit_gp[i]= new GUILabel(TextAnchor.UpperLeft, standings.Rows[i]["played_games"],"centeredlabel", (scrollRectY.width*0.525f)/xp, 5+height*i, 50, 35);
			tit_gw[i]= new GUILabel(TextAnchor.UpperLeft, standings.Rows[i]["won_games"],"centeredlabel", (scrollRectY.width*0.585f)/xp, 5+height*i, 50, 35);
			tit_gd[i]= new GUILabel(TextAnchor.UpperLeft, standings.Rows[i]["draw_games"],"centeredlabel", (scrollRectY.width*0.645f)/xp, 5+height*i, 50, 35);
			tit_gl[i]= new GUILabel(TextAnchor.UpperLeft, standings.Rows[i]["losed_games"],"centeredlabel", (scrollRectY.width*0.705f)/xp, 5+height*i, 50, 35);
			tit_gs[i]= new GUILabel(TextAnchor.UpperLeft, standings.Rows[i]["goals_favour"],"centeredlabel", (scrollRectY.width*0.765f)/xp, 5+height*i, 50, 35);
			tit_ga[i]= new GUILabel(TextAnchor.UpperLeft, standings.Rows[i]["goals_against"],"centeredlabel", (scrollRectY.width*0.825f)/xp, 5+height*i, 50, 35);
			tit_points[i]= new GUILabel(TextAnchor.UpperLeft, standings.Rows[i]["points"],"centeredlabelred", (scrollRectY.width*0.885f)/xp, 5+height*i, 50, 35);
			
		}

		// Content height covers every row plus 20 pixels: for 20 teams with height 50 and yp 1 it
		// is 1000+20 = 1020.
		scrollRectY2= new Rect(0, 0, scrollRectY.width, (height*standings.Rows.Count*yp)+20);

		
	}
	
}
