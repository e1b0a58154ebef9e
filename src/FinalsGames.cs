/*
 * Draws the knockout bracket of the current competition's international league across three pages:
 * the left quarterfinals and semifinal, the final, and the right quarterfinals and semifinal.
 * CustomStart must run first. It queries the three rounds, loads each match's teams and first leg,
 * and gives each team a crest slot. CustomGUI picks the page from state, which the next and
 * previous buttons change. Each tie goes through showPartidoSingle, which pairs a match with its
 * stored first leg before showPartido draws it. Crests are found through dict, which maps team ids
 * to slots in guiteamsgames.
 */
using UnityEngine;
using System.Data;
using System.Collections.Generic;

[System.Serializable]
public class FinalsGames : DefaultGUI {
	public GUIObject boxq1;
	public GUIObject boxq2;
	public GUIObject boxq3;
	public GUIObject boxresult;	
	public GUIObject bnext;
	public GUIObject bprev;


	public GUILabel tit;
	public GUILabel label;
	public GUILabel labelres;	
	public GUILabel labelteamfinal;	
	public GUILabel labelrestot;	
	

	/// <summary>
	/// Next free slot in guiteamsgames while loading; showPartido and CustomGUI also overwrite it
	/// with the slot of each crest they draw.
	/// </summary>
	public int lastescut;
	/// <summary>
	/// Crest images, indexed by the slot that dict holds for each team id; sized for 18 distinct
	/// teams.
	/// </summary>
	public GUIObject[] guiteamsgames;
	public Dictionary<int,int> dict;
	/// <summary>
	/// Maps a match id to the first leg that getPartidoDeIda returned while loading; a match with
	/// no entry is drawn as a single game.
	/// </summary>
	private Dictionary<int,Match> idas;
	private float shrink;
	private float shrink2;

	private Match[] matches4;
	private Match[] matches2;
	private Match match_final;

	public GUIObject logo_comp;
	public GUIObject fondo_result1;
	public GUIObject fondo_result2;

	/// <summary>
	/// Page shown: 0 is the left half of the bracket, 1 the final and 2 the right half. It starts
	/// at 0 unless CustomStart finds a final.
	/// </summary>
	private int state;	
	
	public FinalsGames() {
		shrink=50;
		shrink2=10;
	}
	
	public override void CustomStart() {

	    SavedGameCompetitions savedcomp = GlobalData.currentcompetition.getInternationalLeague();
		
		dict=new Dictionary<int, int>();
		idas=new Dictionary<int, Match>();
		guiteamsgames=new GUIObject[18];

		// showPartido positions boxq1 and boxq2 again on every draw, so boxq1 can serve a
		// quarterfinal and the semifinal in the same frame.
		boxq1=new GUIObject("newGUI/pastilla_qualifying01",TextAnchor.MiddleCenter,0,0,null);
		boxq2=new GUIObject("newGUI/pastilla_qualifying02",TextAnchor.MiddleCenter,0,0,null);
		boxq3= new GUIObject("newGUI/fondo_box_final",TextAnchor.UpperCenter,competition_menu_width/2,150,null);		
		boxresult= new GUIObject("newGUI/fondo_box_final",TextAnchor.MiddleCenter,0,0,null);		
		fondo_result1=new GUIObject("newGUI/fondo_resultado_summary",TextAnchor.UpperCenter,competition_menu_width/2-100,265,null);
		fondo_result2=new GUIObject("newGUI/fondo_resultado_summary",TextAnchor.UpperCenter,competition_menu_width/2+100,265,null);
		
		logo_comp= new GUIObject(savedcomp.competition.getEscudoURL(),TextAnchor.UpperCenter,competition_menu_width/2,80,null);
		
		bnext=new GUIObject("newGUI/boton_next_petit",TextAnchor.UpperRight,10,255,null);		
		bprev=new GUIObject("newGUI/boton_previous_petit",TextAnchor.UpperLeft,competition_menu_width+competition_menu_margin-10,255,null);	

		tit=new GUILabel(TextAnchor.MiddleCenter," ","leftlabelwhite",0,0,195,35);
		label=new GUILabel(TextAnchor.MiddleCenter," ","leftlabelblack",0,0,195,35);	
		labelres=new GUILabel(TextAnchor.MiddleCenter," ","centeredlabel",0,0,26,35);
		labelteamfinal=new GUILabel(TextAnchor.MiddleCenter," ","centeredlabel",0,0,200,35);	
		labelrestot=new GUILabel(TextAnchor.MiddleCenter," ","centeredlabelwhite",0,0,26,35);

		has_bg=true;
		has_home_button=false;

		// The team count comes from competitions[0], not from savedcomp; with 18 teams every round
		// number below moves up by 2.
		int num_teams=GlobalData.currentcompetition.competitions[0].competition.getNumTeams(database);
		int offset=0;
		if (num_teams==18) offset=2;
		// away_home_cup is added to the semifinal and final round numbers but not to the
		// quarterfinal one. Example: offset 2 and a value of 1 query rounds 6, 8 and 9.
		int vuelta=savedcomp.competition.away_home_cup;

		// Ordering by eliminatoria fixes which tie sits at each array index. CustomGUI relies on
		// this order: quarterfinals 0 and 1 and semifinal 0 go on the left page, the rest on the
		// right.
		DataTable matches =	database.ExecuteQuery("select * from matches where id_saved_game="+GlobalData.currentcompetition.id+" and round in ("+(4+offset)+") and id_competition="+savedcomp.id_competition +" order by eliminatoria,round,id;");
		matches4=getMatchesArray(matches);
		matches =	database.ExecuteQuery("select * from matches where id_saved_game="+GlobalData.currentcompetition.id+" and round in ("+(5+offset+vuelta)+") and id_competition="+savedcomp.id_competition +" order by eliminatoria,round,id;");		
		matches2=getMatchesArray(matches);
		matches =	database.ExecuteQuery("select * from matches where id_saved_game="+GlobalData.currentcompetition.id+" and round in ("+(6+offset+vuelta)+") and id_competition="+savedcomp.id_competition +" order by eliminatoria,round,id;");		
		// When a final exists, the screen opens on the final page.
		if (matches.Rows.Count>0) {
			match_final=getMatchesArray(matches)[0];
			state=1;
		} else {
			match_final=null;	
		}

		// With both a national and an international league, the buttons and result panels move
		// down 45 units, scaled by yp.
		if ((GlobalData.currentcompetition.hasNationalLeague()) && (GlobalData.currentcompetition.hasInternationalLeague())) {
			bnext.rect.y+=45*yp;
			bprev.rect.y+=45*yp;
			boxresult.rect.y+=45*yp;		
			fondo_result1.rect.y+=45*yp;
			fondo_result2.rect.y+=45*yp;				
		}
	}

	/// <summary>
	/// A team gets a crest slot the first time its id is seen; repeat calls change nothing, so each
	/// team has one image however many matches it plays.
	/// </summary>
	public virtual void insertEscut(Team t) {
		if (!dict.ContainsKey(t.id)) {
			guiteamsgames[lastescut]=new GUIObject(t.getEscudoURL(),TextAnchor.MiddleCenter,0,0,null);
			dict[t.id]=lastescut;
			lastescut++;	
		}
	}
	
	/// <summary>
	/// Builds one Match per row, in row order, and loads both teams. If a first leg exists, it and
	/// its teams are stored in idas. Crests are then registered for both teams. An empty table
	/// gives an empty array.
	/// </summary>
	public virtual Match[] getMatchesArray(DataTable matches) {
		Match[] partidos=new Match[matches.Rows.Count];
		int index=0;
		foreach(DataRow row in matches.Rows) {
			partidos[index]=Match.loadMatch(row);
			partidos[index].loadTeams(database);
			Match ida=partidos[index].getPartidoDeIda(database);
			if (ida!=null) { ida.loadTeams(database); idas[partidos[index].id]=ida; }
			insertEscut(partidos[index].team1);
			insertEscut(partidos[index].team2);
			index++;
		}
		
		return partidos;	
	}
	
	/// <summary>
	/// When idas holds a first leg, that leg becomes match1 and the given match becomes match2,
	/// which selects the two-leg layout.
	/// </summary>
	public virtual void showPartidoSingle(Match match1,GUIObject basebox, float x, float y,int type,string title) {
		Match ida;
		if (idas.TryGetValue(match1.id,out ida)) showPartido(ida,match1,basebox,x,y,type,title); else showPartido(match1,null,basebox,x,y,type,title);	
	}
	
	/// <summary>
	/// Draws one tie as two rows, team1 above and team2 below, inside basebox at x,y in unscaled
	/// units multiplied by xp and yp. Column offsets 40, 216, 243 and 272 hold the name, the
	/// first-leg goals, the second-leg goals and the total.
	/// </summary>
	public virtual void showPartido(Match match1,Match match2,GUIObject basebox, float x, float y,int type,string title) {
		float posx1,posx2,posx3,posx4;
		basebox.rect.x=x*xp;
		basebox.rect.y=y*yp;
		basebox.draw();
		
		posx1=(x+40)*xp;
		posx2=(x+216)*xp;
		posx3=(x+243)*xp;
		posx4=(x+272)*xp;

		float y_pos;
		// Type 0 draws the title and starts the rows 32 units lower; other types skip the title
		// and start 6 units down.
		if (type==0) {
			tit.rect.x=(x+15)*xp;
			tit.rect.y=y*yp;			
			tit.text=LocaleManager.getLiteral(title);
			tit.draw();
			y_pos=(y+32)*yp;
		} else {
			y_pos=(y+6)*yp;
		}
		float y_pos2=y_pos+32*yp;
		
		// A null match still draws the empty box and title, which is used for rounds without
		// matches.
		if (match1==null) return;		

		Color p=Color.green;
		if (match1.id_team_1==GlobalData.currentcompetition.user_team) {
			p.a=0.3f;
			drawPijama(basebox.rect.x+2*xp,y_pos,basebox.rect.width-38*xp,32*yp,p);
		}
		if (match1.id_team_2==GlobalData.currentcompetition.user_team) {
			p.a=0.3f;
			drawPijama(basebox.rect.x+2*xp,y_pos2,basebox.rect.width-38*xp,32*yp,p);
		}
				
		label.rect.x=posx1;
		label.rect.y=y_pos;		
		label.text=match1.team1.short_name;
		label.draw();
		label.rect.y=y_pos2;
		label.text=match1.team2.short_name;
		label.draw();
						
		// A single game shows only the total column, or "-" while unplayed.
		if (match2==null) {
			labelrestot.rect.x=posx4;
			labelrestot.rect.y=y_pos;			
			labelrestot.text=match1.played!=0? string.Empty+match1.goals_1:"-";			
			labelrestot.draw();			
			labelrestot.rect.x=posx4;
			labelrestot.rect.y=y_pos2;			
			labelrestot.text=match1.played!=0? string.Empty+match1.goals_2 :"-";			
			labelrestot.draw();					
		} else {
			// In the two-leg layout each row takes its second-leg goals from the opposite side:
			// goals_2 for the top team, goals_1 for the bottom one. Example: a first leg of 2-1
			// and a second leg of 1-1 show 2, 1, total 3 on top and 1, 1, total 2 below. Both
			// totals stay "-" until the second leg is played.
			labelres.rect.x=posx2;			
			labelres.rect.y=y_pos;
			labelres.text=match1.played!=0? string.Empty+match1.goals_1 :"-";
			labelres.draw();
			
			labelres.rect.x=posx3;
			labelres.text=match2.played!=0? string.Empty+match2.goals_2 :"-";
			labelres.draw();	
			
			labelrestot.rect.x=posx4;
			labelrestot.rect.y=y_pos;			
			labelrestot.text=match2.played!=0? string.Empty+(match1.goals_1+match2.goals_2) :"-";			
			labelrestot.draw();			

			labelres.rect.x=posx2;			
			labelres.rect.y=y_pos2;
			labelres.text=match1.played!=0? string.Empty+match1.goals_2 :"-";			
			labelres.draw();
			
			labelres.rect.x=posx3;
			labelres.text=match2.played!=0? string.Empty+match2.goals_1 :"-";
			labelres.draw();	
			
			labelrestot.rect.x=posx4;
			labelrestot.rect.y=y_pos2;			
			labelrestot.text=match2.played!=0? string.Empty+(match2.goals_1+match1.goals_2):"-";			
			labelrestot.draw();						
		}
	
		// Crests sit left of the box, pulled back by shrink units; a team without a slot draws no
		// crest.
		if (dict.ContainsKey(match1.team1.id)) {
			lastescut=dict[match1.team1.id];
			guiteamsgames[lastescut].rect.x=basebox.rect.x-shrink*xp+4*xp;
			guiteamsgames[lastescut].rect.y=y_pos-shrink*yp;
			guiteamsgames[lastescut].drawShrink(shrink);
		}

		if (dict.ContainsKey(match1.team2.id)) {		
			lastescut=dict[match1.team2.id];
			guiteamsgames[lastescut].rect.x=basebox.rect.x-shrink*xp+4*xp;
			guiteamsgames[lastescut].rect.y=y_pos2-shrink*yp;
			guiteamsgames[lastescut].drawShrink(shrink);			
		}
	}
		
	public override	void CustomGUI() {
		float posx_0=competition_menu_width+competition_menu_margin;
		float posy_0=headerBar1.rect.yMax/yp+competition_menu_margin;

		if (state==0) {
			// A non-empty quarterfinal list is read at indexes 0 and 1 here and at 2 and 3 on page
			// 2, so four matches are expected; the same holds for two semifinals.
			if (matches4.Length>0) {
				showPartidoSingle(matches4[0],boxq1,posx_0+46,posy_0+14,0,LocaleManager.getLiteral("1/4 finals"));
				showPartidoSingle(matches4[1],boxq2,posx_0+46,posy_0+278,1,string.Empty);
			} else {
				showPartido(null,null,boxq1,posx_0+46,posy_0+14,0,"1/4 finals");
				showPartido(null,null,boxq2,posx_0+46,posy_0+278,1,string.Empty);				
			}
			if (matches2.Length>0) showPartidoSingle(matches2[0],boxq1,posx_0+360,posy_0+145,0,LocaleManager.getLiteral("Semi finals")); else showPartido(null,null,boxq1,posx_0+360,posy_0+145,0,LocaleManager.getLiteral("Semi finals"));

			if (bnext.button()) state=1;
					
		} else if (state==1) {
			
			if (bnext.button()) state=2;

			boxq3.draw();

			tit.rect.x=boxq3.rect.x+15*xp;
			tit.rect.y=boxq3.rect.y+5*yp;			
			tit.text=LocaleManager.getLiteral("Final");
			tit.draw();
		
			fondo_result1.draw();
			fondo_result2.draw();

			logo_comp.drawShrink(150);
						
			if (match_final!=null) {

				// The finalists' crests are placed at fixed offsets from the final box's left and
				// right edges, 80 units below its top.
				if (dict.ContainsKey(match_final.team1.id)) {
					lastescut=dict[match_final.team1.id];
					guiteamsgames[lastescut].rect.x=boxq3.rect.x-shrink2*xp+30*xp;
					guiteamsgames[lastescut].rect.y=boxq3.rect.y+80*yp-shrink2*yp;
					guiteamsgames[lastescut].drawShrink(shrink2);
				}

				if (dict.ContainsKey(match_final.team2.id)) {		
					lastescut=dict[match_final.team2.id];
					guiteamsgames[lastescut].rect.x=boxq3.rect.xMax-158*xp+shrink2*xp;
					guiteamsgames[lastescut].rect.y=boxq3.rect.y+80*yp-shrink2*yp;
					guiteamsgames[lastescut].drawShrink(shrink2);			
				}

				// Each finalist's name is centred under its result panel by shifting it left by
				// half the width difference between label and panel.
				labelteamfinal.rect.x=fondo_result1.rect.xMin-(labelteamfinal.rect.width-fondo_result1.rect.width)/2;
				labelteamfinal.rect.y=fondo_result1.rect.yMax+20*yp;				
				labelteamfinal.text=match_final.team1.name;
				labelteamfinal.draw();
				labelteamfinal.rect.x=fondo_result2.rect.xMin-(labelteamfinal.rect.width-fondo_result2.rect.width)/2;
				labelteamfinal.text=match_final.team2.name;
				labelteamfinal.draw();

				// Goals are shown only when played equals 1.
				if (match_final.played==1) {
					GuiStaticFunctions.default_anchor=TextAnchor.MiddleCenter;
					GuiStaticFunctions.showLabel(fondo_result1.rect.x, fondo_result1.rect.y,fondo_result1.rect.width,fondo_result1.rect.height,70,string.Empty+match_final.goals_1,true,GuiStaticFunctions.style_70);
					GuiStaticFunctions.default_anchor=TextAnchor.MiddleCenter;
					GuiStaticFunctions.showLabel(fondo_result2.rect.x, fondo_result2.rect.y,fondo_result2.rect.width,fondo_result2.rect.height,70,string.Empty+match_final.goals_2,true,GuiStaticFunctions.style_70);				
				}
			}	

			if (bprev.button()) state=0;		
					
		} else if (state==2) {

			// The right page mirrors the left: x is measured back from finalw by the box width,
			// and the boxes step left instead of right.
			posx_0=finalw-competition_menu_margin-boxq1.rect.width/xp;

			if (matches4.Length>0) {
				showPartidoSingle(matches4[2],boxq1,posx_0-46,posy_0+14,0,LocaleManager.getLiteral("1/4 finals"));
				showPartidoSingle(matches4[3],boxq2,posx_0-46,posy_0+278,1,string.Empty);				
			} else {
				showPartido(null,null,boxq1,posx_0-46,posy_0+14,0,LocaleManager.getLiteral("1/4 finals"));
				showPartido(null,null,boxq2,posx_0-46,posy_0+278,1,string.Empty);				
			}
			if (matches2.Length>0) showPartidoSingle(matches2[1],boxq1,posx_0-360,posy_0+145,0,LocaleManager.getLiteral("Semi finals")); else showPartido(null,null,boxq1,posx_0-360,posy_0+145,0,LocaleManager.getLiteral("Semi finals"));
						
			if (bprev.button()) state=1;
		}
	}
	
	/// <summary>
	/// Back plays the previous-button animation and leaves for the create_competition scene.
	/// </summary>
	public override void	goBack()
	{
		fireButtonAnim("prev",botPrev.rect);
	    jumpScene("create_competition");
	}	
		
}
