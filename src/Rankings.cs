/*
 * CustomStart builds one label per team from a grouped league_groups query, and CustomGUI then
 * draws those labels in a vertical scroll view, striping every other row. Sizes are scaled by the
 * xp and yp factors from DefaultGUI. The scroll area sits below the header bar and above the
 * footer bar, beside the competition menu.
 */
using UnityEngine;
using System;

// Competition-menu panel: every team of the saved game ranked by the points and goal difference it has in all its competitions.
[Serializable]
public class Rankings : DefaultGUI
{
	public float height = 50;

	public DataTable ranking;

	GUILabel[] filas;

	Rect scrollRectY;

	Vector2 scrollPositionY;

	public override void CustomStart() {
		has_home_button = false;
		has_bg = true;
		scrollRectY = new Rect((competition_menu_width+competition_menu_margin)*xp, headerBar1.rect.yMax+competition_menu_margin*yp, Screen.width-(competition_menu_width+competition_menu_margin*2)*xp, Screen.height-headerBar1.rect.yMax-footerBar.rect.height-2*competition_menu_margin*yp);
		// Points and goal difference are summed over every league_groups row of the team in this
		// saved game, so each team appears once. Goal difference breaks ties in points. Cup-only
		// teams have no rows here.
		ranking = database.ExecuteQuery("select id_team, sum(points) as points, sum(goals_favour-goals_against) as dif from league_groups where id_saved_game=@p0 group by id_team order by points desc, dif desc;", GlobalData.currentcompetition.id);
		filas = new GUILabel[ranking.Rows.Count];
		for( int i = 0; i < filas.Length; i++ ) {
			Team t = Team.loadTeam(database, int.Parse(ranking.Rows[i]["id_team"]));
			// The position shown is the row order plus one, and the user's team gets the red
			// style.
			filas[i] = new GUILabel(TextAnchor.UpperLeft, (i+1) + ". " + t.name + "   " + ranking.Rows[i]["points"], t.id == GlobalData.currentcompetition.user_team ? "leftlabelred" : "leftlabelblack", 15, 5+height*i, 500, 35);
		}
	}

	public override void CustomGUI() {
		// The content height grows with the row count, so the view scrolls once the rows outgrow
		// scrollRectY.
		scrollPositionY = GUI.BeginScrollView(scrollRectY, scrollPositionY, new Rect(0, 0, scrollRectY.width, height*filas.Length*yp+20));
		for( int i = 0; i < filas.Length; i++ ) {
			if( i%2 == 0 ) drawPijama(0, (height*i-2)*yp, scrollRectY.width, 50*yp);
			filas[i].draw();
		}
		GUI.EndScrollView();
	}
}
