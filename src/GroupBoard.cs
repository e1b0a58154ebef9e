/*
 * Shows a group-stage league table for the current saved game, one group at a time, inside a
 * drag-scrolled view. CustomStart picks the competition, falling back to one with several groups
 * if the current one has only one. It loads each group's standings, the leading qualifier ids and,
 * in phase 1, the current round's matches, then builds row rectangles and crest objects.
 * CustomUpdate turns mouse drags into a scroll offset with decaying momentum. CustomGUI draws the
 * selected group's table, qualifier lines and fixtures, and changes currentGroup through the dot
 * and prev/next buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;
using System;

[Serializable]
public class GroupBoard : DefaultGUI
{
	
	public GUIObject box1 = null;
	public GUIObject box2 = null;
	
	
	/// <summary>
	/// Standing crests are indexed [group, table position]; fixture crests are indexed [group,
	/// slot], where slot 2j is the first team and 2j+1 the second team of match j.
	/// </summary>
	public GUIObject[,] guiteams = null;
	public GUIObject[,] guiteamsgames = null;
	
	public Rect[] tit = null;
	public GUIObject[] names = null;
	public GUIObject[] bolas = null;
	public GUIObject bprev = null;
	public GUIObject bnext = null;
	
	/// <summary>
	/// Keys are team ids from the top number_classified_teams of the whole competition, not of each
	/// group; every value is true and CustomGUI only checks whether a key is present.
	/// </summary>
	public Dictionary<int, bool> winners;

	
	public Vector2 scrollPositionY;
	public float scrollStartY;
	private bool scrollingY;
	private float scroll_speedY;
	private Rect scrollRectY;
	private Rect scrollRectY2;

	
	
	
	 /// <summary>
	 /// Used both as the drawShrink size for standing crests and inside their position offsets
	 /// (shrink-70, shrink-40), so changing it moves the crests as well as resizing them; with 45
	 /// the x offset is +25.
	 /// </summary>
	 private float shrink = 45;
	
	public Rect tit1;
	public Rect tit2;
	
	public Rect[] rows;
	public Rect[] games;
	
	private int currentGroup;
	
	/// <summary>
	/// Letters cover group indices 0 to 7 only.
	/// </summary>
	private string[] grnames = new string[] {"A", "B", "C", "D", "E", "F", "G", "H"};
		/// <summary>
		/// Unscaled x offsets from box1's left edge for the name, pts, gp, gw, gd, gl, gs and ga
		/// columns, multiplied by DefaultGUI.xp when used; of colspos2 only entries 0 and 2 are
		/// read, for the first and second team names.
		/// </summary>
		private int[] colspos = new int[] {60,340,390,440,490,540,590,640};
		private int[] colspos2 = new int[] {90,300,410,620};

	private Competition competition;
	private DataTable[] standings;
	private DataTable[] gamesdat;
	private Team[,] teams;
	private Team[,] teamsgames;

private GUIObject[] linia_champions;

	
	public override void CustomStart()
	{
		this.winners = new Dictionary<int, bool>();
	
		this.has_home_button = false;
		this.has_bg = true;
		
		
		// Viewport to the right of the competition menu, between the header bar and the footer,
		// inset by the menu margin.
		this.scrollRectY = new Rect((DefaultGUI.competition_menu_width + DefaultGUI.competition_menu_margin) * DefaultGUI.xp,  DefaultGUI.headerBar1.rect.yMax+DefaultGUI.competition_menu_margin*DefaultGUI.yp, Screen.width - (DefaultGUI.competition_menu_width + DefaultGUI.competition_menu_margin*2)*DefaultGUI.xp, Screen.height - DefaultGUI.headerBar1.rect.yMax - DefaultGUI.footerBar.rect.height -(2*DefaultGUI.competition_menu_margin)*DefaultGUI.yp);
		
		
		competition = Competition.getByPK(DefaultGUI.database, GlobalData.currentcompetition.id_competition, GlobalData.currentcompetition.id);
		// A single-group competition has no table to show, so another competition of this saved
		// game with more than one group is looked up; if none exists, the scene changes to
		// competition_menu.
		if(competition.league_groups == 1)
		{
			DataTable grav = DefaultGUI.database.ExecuteQuery("select * from competitions c, saved_games_competitions sgc where c.league_groups>1 and c.id=sgc.id_competition and sgc.id_saved_game="+GlobalData.currentcompetition.id+";");
			if(grav.Rows.Count>0)
				competition = Competition.getByPK(DefaultGUI.database, int.Parse(grav.Rows[0]["id_competition"].ToString()), GlobalData.currentcompetition.id);
			else
			 	DefaultGUI.jumpScene("competition_menu");
		}
		linia_champions = new GUIObject[competition.number_classified_teams];
		
		// Same ordering as the per-group standings, but across all groups and cut to the number of
		// qualifying places.
		DataTable winnerData = DefaultGUI.database.ExecuteQuery("select * from league_groups where id_saved_game="+GlobalData.currentcompetition.id+" and id_competition="+competition.id+" order by points desc, (goals_favour-goals_against) desc, goals_favour desc limit "+competition.number_classified_teams+";");
		int i;
		for(i=0;i<winnerData.Rows.Count;i++)   
			this.winners.Add(int.Parse(winnerData.Rows[i]["id_team"].ToString()),true);
		
		
		
		this.standings = new DataTable[competition.league_groups];
		this.gamesdat = new DataTable[competition.league_groups];
		
		// After the loop g holds the last group's row count, and it is used as the rows-per-group
		// figure for box2's position, the dots and the scroll content height.
		int g = 0;
		for(i=0;i<competition.league_groups;i++)
		{
			this.standings[i] = DefaultGUI.database.ExecuteQuery("select * from league_groups where group_number="+i+" and id_saved_game="+GlobalData.currentcompetition.id+" and id_competition="+competition.id+" order by points desc, (goals_favour-goals_against) desc, goals_favour desc;");
			g = this.standings[i].Rows.Count;
		}
		
		int hh = 0;
		if(GlobalData.currentcompetition.teaminfo.level == 1) hh = 35;
		
		this.box1 = new GUIObject("newGUI/pastilla_partidos", TextAnchor.UpperLeft, hh+DefaultGUI.competition_menu_margin, 0*DefaultGUI.headerBar1.rect.yMax/DefaultGUI.yp+DefaultGUI.competition_menu_margin*0, null);
		// Fixtures box sits below the table: 45 units per row plus 90, so four rows put it 270
		// units down.
		this.box2 = new GUIObject("newGUI/pastilla_results", TextAnchor.UpperLeft, hh+DefaultGUI.competition_menu_margin+35, 0*DefaultGUI.headerBar1.rect.yMax/DefaultGUI.yp+DefaultGUI.competition_menu_margin*0+45*g+90, null);
		this.tit1 = new Rect(this.box1.rect.xMin+this.colspos[0]*DefaultGUI.xp, this.box1.rect.yMin+0*DefaultGUI.yp, 310*DefaultGUI.xp, 40*DefaultGUI.yp);
		this.tit2 = new Rect(this.box2.rect.xMin+20*DefaultGUI.xp, this.box2.rect.yMin+4*DefaultGUI.yp, 310*DefaultGUI.xp, 40*DefaultGUI.yp);
		
		// Every per-group array is sized from group 0's row count, so each group is expected to
		// have no more teams than group 0.
		this.teams = new Team[competition.league_groups, standings[0].Rows.Count];
		this.teamsgames = new Team[competition.league_groups, standings[0].Rows.Count];
		
		this.guiteams = new GUIObject[competition.league_groups, standings[0].Rows.Count];
		this.guiteamsgames = new GUIObject[competition.league_groups, standings[0].Rows.Count];
		
		this.rows = new Rect[standings[0].Rows.Count];
		for(i=0;i<standings[0].Rows.Count;i++)
		{
			this.rows[i] = new Rect(this.box1.rect.xMin+this.colspos[0]*DefaultGUI.xp, 
			 this.box1.rect.yMin+40*DefaultGUI.yp + i*45*DefaultGUI.yp, 510*DefaultGUI.xp, 40*DefaultGUI.yp);
		}
		
		
		int j = 0;
		int k = 0;
		
		for(i=0;i<competition.league_groups;i++)
		{
			for(j=0;j<standings[i].Rows.Count;j++)
			{
				this.teams[i,j] = Team.loadTeam(DefaultGUI.database, int.Parse(standings[i].Rows[j]["id_team"].ToString()));
				// Crest y uses the same 45-unit row pitch as the rows rectangles.
				this.guiteams[i,j] = new GUIObject(this.teams[i,j].getEscudoURL(), TextAnchor.UpperLeft, this.box1.rect.xMin/DefaultGUI.xp-(shrink-70), this.box1.rect.yMin/DefaultGUI.yp+j*45-(shrink-40), null);
				// The view opens on the user's team's group; if the team is in none, currentGroup
				// keeps its default of 0.
				if(this.teams[i,j].id == GlobalData.currentcompetition.user_team)
						this.currentGroup = i;
			}
			
			if(competition.fase == 1)
			{
				this.gamesdat[i] = DefaultGUI.database.ExecuteQuery("select * from matches where group_number="+i+" and id_saved_game="+GlobalData.currentcompetition.id+" and round="+competition.round+" and id_competition="+competition.id+";");
			
				for(j=0;j<this.gamesdat[i].Rows.Count;j++)
				{
					// Match j fills slots 2j and 2j+1, so a group of n teams holds up to n/2
					// matches.
					this.teamsgames[i,j*2] = Team.loadTeam(DefaultGUI.database, int.Parse(this.gamesdat[i].Rows[j]["id_team_1"].ToString()));
					this.teamsgames[i,j*2+1] = Team.loadTeam(DefaultGUI.database, int.Parse(this.gamesdat[i].Rows[j]["id_team_2"].ToString()));
					this.guiteamsgames[i,j*2] = new GUIObject(this.teamsgames[i,j*2].getEscudoURL(), TextAnchor.UpperLeft, this.box2.rect.xMin/DefaultGUI.xp-(shrink-40), this.box2.rect.yMin/DefaultGUI.yp+j*42-(shrink-48), null);
					this.guiteamsgames[i,j*2+1] = new GUIObject(this.teamsgames[i,j*2+1].getEscudoURL(), TextAnchor.UpperLeft, this.box2.rect.xMin/DefaultGUI.xp-(shrink-360), this.box2.rect.yMin/DefaultGUI.yp+j*42-(shrink-48), null);
				}
			}
		}
		
		// One qualifier line per qualifying place; its final position is set in CustomGUI from the
		// row it marks.
		for(i=0;i<competition.number_classified_teams;i++) linia_champions[i] = new GUIObject("newGUI/linia_american_league", TextAnchor.UpperLeft, 0, 45*i, null);
		
		
		
		if(competition.fase == 1)
		{
		// Match rectangles are counted from group 0, start 48 units below box2 and step 42 units
		// per match.
		this.games = new Rect[gamesdat[0].Rows.Count];
		for(i=0;i<gamesdat[0].Rows.Count;i++)
		{
			this.games[i] = new Rect(this.box2.rect.xMin+this.colspos2[0]*DefaultGUI.xp, 
			 this.box2.rect.yMin+48*DefaultGUI.yp + i*42*DefaultGUI.yp, 310*DefaultGUI.xp, 40*DefaultGUI.yp);
		}
		}
		
		this.bolas = new GUIObject[competition.league_groups];
		for(i=0;i<competition.league_groups;i++)
		{
			// Dots are centred on box1: the first sits 10 units per group left of centre, and each
			// dot is 20 further right; four groups give offsets -40, -20, 0 and 20. Texture 2,
			// loaded here, marks the selected group.
			this.bolas[i] = new GUIObject("newGUI/bola_blanca", TextAnchor.UpperLeft, (this.box1.rect.xMin + this.box1.rect.width/2)/DefaultGUI.xp + (competition.league_groups * -10 + 20*i), this.box1.rect.yMin/DefaultGUI.yp+45*g+60, null);
			this.bolas[i].loadTexture2("newGUI/bola_roja");
		}
		
		// Prev and next sit just outside the row of dots; with four groups they land at -98 and
		// +42 from centre.
		bprev = new GUIObject("newGUI/boton_previous_petit", TextAnchor.UpperLeft, (this.box1.rect.xMin + this.box1.rect.width/2)/DefaultGUI.xp + (competition.league_groups * -10 - 40)-18, this.box1.rect.yMin/DefaultGUI.yp+45*g+60-20, null);
		bnext = new GUIObject("newGUI/boton_next_petit", TextAnchor.UpperLeft, (this.box1.rect.xMin + this.box1.rect.width/2)/DefaultGUI.xp + (competition.league_groups * 10 + 20)-18, this.box1.rect.yMin/DefaultGUI.yp+45*g+60-20, null);
		
		this.bolas[this.currentGroup].setTexture(2);
		
		if (GlobalData.currentcompetition.hasNationalLeague() && GlobalData.currentcompetition.hasInternationalLeague())
		{
		}
		
		// Content height is g rows of 45, 120 of padding, g/2 matches of 42 (integer division) and
		// 30 more. For g = 4 that gives 180+120+84+30 = 414 units, scaled by yp.
		this.scrollRectY2 = new Rect(0, 0, scrollRectY.width, (g*45+120+g/2*42+30)*DefaultGUI.yp);
	}
	
	public override void CustomUpdate()
	{
		//SCROLL Y
		if (Input.GetMouseButtonDown(0)) {
			this.scrollingY = true;
			// The stored start is the mouse y minus the current offset, so the offset follows the
			// drag relative to where it began; Input.mousePosition y is measured from the screen
			// bottom.
			this.scrollStartY = Input.mousePosition.y - this.scrollPositionY.y;
		}
		float last_y = 0;
		if (this.scrollingY) {
			if (Input.GetMouseButton(0)) {
				last_y = this.scrollPositionY.y;
				this.scrollPositionY.y = Input.mousePosition.y - this.scrollStartY;
				// Speed is in pixels per second, and it feeds the momentum phase after release.
				this.scroll_speedY = (this.scrollPositionY.y - last_y) / Time.deltaTime;
			}
			else this.scrollingY = false;
		} else if (Mathf.Abs(this.scroll_speedY) > 0.01f) {
			// After release, speed loses 10% each frame and keeps moving the view until it falls
			// to 0.01 or below, then it is zeroed.
			this.scroll_speedY *= 0.9f;
			this.scrollPositionY.y += this.scroll_speedY * Time.deltaTime;
		}
		else
			this.scroll_speedY = 0;
			
	}
	
	public override void CustomGUI()
	{
		// The returned position is stored back, so offsets set by CustomUpdate and by the scroll
		// view stay in one field.
		this.scrollPositionY = GUI.BeginScrollView(this.scrollRectY, this.scrollPositionY,this.scrollRectY2);
		
		// One rectangle serves every header cell by moving xMin; xMax stays at box1's right edge
		// so each label runs to the edge.
		this.tit1.xMin=this.box1.rect.xMin+this.colspos[0]*DefaultGUI.xp;
		this.tit1.xMax = this.box1.rect.xMax;
		GUI.Label(this.tit1, "Group "+this.grnames[this.currentGroup], "leftlabelred");
		this.tit1.xMin=this.box1.rect.xMin+this.colspos[1]*DefaultGUI.xp;
		GUI.Label(this.tit1, LocaleManager.getLiteral("pts"), "leftlabelred");
		this.tit1.xMin=this.box1.rect.xMin+this.colspos[2]*DefaultGUI.xp;
		GUI.Label(this.tit1, LocaleManager.getLiteral("gp"), "leftlabelred");
		this.tit1.xMin=this.box1.rect.xMin+this.colspos[3]*DefaultGUI.xp;
		GUI.Label(this.tit1, LocaleManager.getLiteral("gw"), "leftlabelred");
		this.tit1.xMin=this.box1.rect.xMin+this.colspos[4]*DefaultGUI.xp;
		GUI.Label(this.tit1, LocaleManager.getLiteral("gd"), "leftlabelred");
		this.tit1.xMin=this.box1.rect.xMin+this.colspos[5]*DefaultGUI.xp;
		GUI.Label(this.tit1, LocaleManager.getLiteral("gl"), "leftlabelred");
		this.tit1.xMin=this.box1.rect.xMin+this.colspos[6]*DefaultGUI.xp;
		GUI.Label(this.tit1, LocaleManager.getLiteral("gs"), "leftlabelred");
		this.tit1.xMin=this.box1.rect.xMin+this.colspos[7]*DefaultGUI.xp;
		GUI.Label(this.tit1, LocaleManager.getLiteral("ga"), "leftlabelred");
		
		
		
		if(competition.fase == 1)
			GUI.Label(this.tit2, LocaleManager.getLiteral("Round")+" "+competition.round, "leftlabelred");
		
		
		
		int i;
		for(i=0;i<this.standings[this.currentGroup].Rows.Count;i++)
		{
			
			
			
			// xMin is reset every frame because the column labels below move it; the name starts
			// at 60+60 units, which leaves room for the crest.
			rows[i].xMin=this.box1.rect.xMin + 60*DefaultGUI.xp + this.colspos[0]*DefaultGUI.xp;
			rows[i].xMax = this.box1.rect.xMax;
			
			// The user's team row gets a translucent green band, and other even rows get the
			// default stripe.
			if(this.teams[this.currentGroup,i].id==GlobalData.currentcompetition.user_team)
			{
				Color rowcolor = Color.green;
				rowcolor.a = 0.3f;
				drawPijama(this.rows[i].xMin - 65*DefaultGUI.xp, this.rows[i].yMin-4*DefaultGUI.xp, this.rows[i].width+20*DefaultGUI.xp, 45*DefaultGUI.yp, rowcolor);
			} else
			{
				if(i%2 == 0)
					drawPijama(this.rows[i].xMin - 65*DefaultGUI.xp, this.rows[i].yMin-4*DefaultGUI.xp, this.rows[i].width+20*DefaultGUI.xp, 45*DefaultGUI.yp);
			}
			
			GUI.Label(this.rows[i], this.teams[this.currentGroup,i].name, (this.teams[this.currentGroup,i].id != GlobalData.currentcompetition.user_team) ? "leftlabelblack" : "leftlabelblack");
			
			this.rows[i].xMin=this.box1.rect.xMin+this.colspos[1]*DefaultGUI.xp;
			GUI.Label(this.rows[i], this.standings[this.currentGroup].Rows[i]["points"].ToString(), "leftlabelblack");
			this.rows[i].xMin=this.box1.rect.xMin+this.colspos[2]*DefaultGUI.xp;
			GUI.Label(this.rows[i], this.standings[this.currentGroup].Rows[i]["played_games"].ToString(), "leftlabelblack");
			this.rows[i].xMin=this.box1.rect.xMin+this.colspos[3]*DefaultGUI.xp;
			GUI.Label(this.rows[i], this.standings[this.currentGroup].Rows[i]["won_games"].ToString(), "leftlabelblack");
			this.rows[i].xMin=this.box1.rect.xMin+this.colspos[4]*DefaultGUI.xp;
			GUI.Label(this.rows[i], this.standings[this.currentGroup].Rows[i]["draw_games"].ToString(), "leftlabelblack");
			this.rows[i].xMin=this.box1.rect.xMin+this.colspos[5]*DefaultGUI.xp;
			GUI.Label(this.rows[i], this.standings[this.currentGroup].Rows[i]["losed_games"].ToString(), "leftlabelblack");
			this.rows[i].xMin=this.box1.rect.xMin+this.colspos[6]*DefaultGUI.xp;
			GUI.Label(this.rows[i], this.standings[this.currentGroup].Rows[i]["goals_favour"].ToString(), "leftlabelblack");
			this.rows[i].xMin=this.box1.rect.xMin+this.colspos[7]*DefaultGUI.xp;
			GUI.Label(this.rows[i], this.standings[this.currentGroup].Rows[i]["goals_against"].ToString(), "leftlabelblack");
			
			this.guiteams[this.currentGroup,i].drawShrink(this.shrink);
			
			// A qualifier line is drawn only after the team has played at least one game.
			if(this.winners.ContainsKey(this.teams[this.currentGroup,i].id) && int.Parse(this.standings[this.currentGroup].Rows[i]["played_games"].ToString())>0)
			{
				linia_champions[i].rect.x = this.box1.rect.xMin+50*DefaultGUI.xp;
				linia_champions[i].rect.y = this.rows[i].yMin-4*DefaultGUI.xp;
				linia_champions[i].rect.height = 45*DefaultGUI.yp;
				linia_champions[i].draw();
			}
		}
		
		// Clicking a dot selects its group; texture 1 is the unselected look and texture 2 the
		// selected one.
		for(i=0;i<competition.league_groups;i++)
			if(this.bolas[i].button())
			{ 
				this.bolas[this.currentGroup].setTexture(1);
				this.currentGroup = i;
				this.bolas[this.currentGroup].setTexture(2);
			}
		
		

		
		//Partidos
		
		if(competition.fase == 1)
		{
			// Loop length comes from group 0's match count, for whichever group is shown.
			for(i=0;i<this.games.Length;i++)
			{
				this.games[i].xMin=this.box2.rect.xMin+this.colspos2[0]*DefaultGUI.xp;
				this.games[i].xMax = this.box2.rect.xMax;
				GUI.Label(this.games[i], this.teamsgames[this.currentGroup,i*2].name, (this.teamsgames[this.currentGroup,i*2].id != GlobalData.currentcompetition.user_team) ? "leftlabelblack" : "leftlabelblack");
			
				this.games[i].xMin=this.box2.rect.xMin+this.colspos2[2]*DefaultGUI.xp;
				GUI.Label(this.games[i], this.teamsgames[this.currentGroup,i*2+1].name, (this.teamsgames[this.currentGroup,i*2+1].id !=GlobalData.currentcompetition.user_team)  ? "leftlabelblack" : "leftlabelblack");
			
				this.guiteamsgames[this.currentGroup,i*2].drawShrink(45);
				this.guiteamsgames[this.currentGroup,i*2+1].drawShrink(45);
			}
		}
		
		// Prev and next wrap around: with four groups, prev from 0 goes to 3 and next from 3 goes
		// to 0.
		if(bprev.button())
		{
			bolas[this.currentGroup].setTexture(1);
			if(this.currentGroup>0) this.currentGroup--;
			else this.currentGroup = competition.league_groups - 1;
			bolas[this.currentGroup].setTexture(2);
		}
		if(bnext.button())
		{
			bolas[this.currentGroup].setTexture(1);
			if(this.currentGroup<competition.league_groups-1) this.currentGroup++;
			else this.currentGroup = 0;
			bolas[this.currentGroup].setTexture(2);
		}
		
		
		// Closes the view opened by BeginScrollView; the two calls must stay paired within the
		// same CustomGUI pass.
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// Back navigation does nothing on this screen.
	/// </summary>
	public override void goBack()
	{
	}

	
	
	
}
