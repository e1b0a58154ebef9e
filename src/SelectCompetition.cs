/*
 * A competition picker that also steers a camera orbiting a target. CustomStart loads every
 * competitions row, builds one scrollable icon per row plus a side panel, then selects row 0. Each
 * CustomGUI call draws the panel (difficulty stars, team count, top four teams), reselects when
 * the scroll position lands on another row, and on a click of the centered icon of an open
 * competition stores its id in GlobalData and loads the team-selection scene. Selecting a row
 * eases the camera's yaw, pitch and distance (x, y, distance) toward that row's angles, and
 * LateUpdate applies them every frame.
 */
using UnityEngine;

[System.Serializable]
public class SelectCompetition : DefaultGUI
{
	public GUIObject bar;
	public GUIObject sel;
	public GUIObject efe;
	public GUIObject chincheta;
	public GUIObject[] guiteams;
	public GUIObject selectedTeam;
	/// <summary>
	/// Row index into competitions, not a competition id; CustomGUI compares it with the scroll
	/// position to detect a change.
	/// </summary>
	public int lastSelection=0;

	public float alpharik=1;

	public DataTable competitions;
	public string sel_label = "Competition"; 

	public Rect rtitle;
	public Transform target;

	/// <summary>
	/// Starts at -1 so the first loadNewCompetition call with any other id runs its query.
	/// </summary>
	private int old_competition=-1;

	GUIObject[] escudos;
	Rect textTeams;
	Rect textLevel;
	Rect textMain; 
	Rect[] textTeamNames;
	GUIObject star; 
	DataTable teams;

	GUILabel competition_name;
	Rect rect_selected;

	public virtual void loadNewCompetition(int new_competition)
	{
		// A repeated id keeps the current teams and crest textures.
		if(new_competition==old_competition) return;
		old_competition = new_competition;
		// Ordering by ia descending, then name, makes the first four rows the ones shown as best
		// teams.
		teams = database.ExecuteQuery("select * from teams where id in (select id_team from competition_teams where id_competition="+old_competition+") order by ia desc,name;");
		// With fewer than four teams the crests keep their previous textures; CustomGUI hides them
		// in that case.
		if(teams.Rows.Count>=4)
		{
			for(int i=0; i<4; i++)
			{
				escudos[i].tx = (Texture)Resources.Load("teams/"+teams.Rows[i]["icon"]);
				if(escudos[i].tx==null) Debug.Log("teams/"+teams.Rows[i]["icon"]);
			}
		}
	}

	public override void CustomStart()
	{
	    // Reset so the chooseCompetition(0) call at the end always reloads teams.
	    old_competition = -1;
		footerBar.setTexture(2);
		competitions = database.ExecuteQuery("select * from competitions order by id;");
		scrollWidth = 170;

		// One scroll slot per competition, each scrollWidth (170) wide.
		scrollCount = competitions.Rows.Count;
		bar = new GUIObject("newGUI/menu_banderes_xs",TextAnchor.LowerCenter, 0, (74), null, 960);
		competition_name = new GUILabel (TextAnchor.UpperCenter, string.Empty, "centeredlabelwhite", 0, bar.rect.yMin / yp - 50, 300, 60);
		competition_name.has_shadow = true;
		
		// A square the height of the bar, centered horizontally; y is flipped to match
		// Input.mousePosition's bottom-left origin so it can be tested against the mouse.
		rect_selected = new Rect ((Screen.width - bar.rect.height) / 2, Screen.height - bar.rect.y - bar.rect.height, bar.rect.height,bar.rect.height);

		guiteams = new GUIObject[competitions.Rows.Count];

		for(int i=0; i<competitions.Rows.Count; i++)
		{
			// Icon i sits at i*170-114, so icons step by exactly one scroll slot.
			guiteams[i] = new GUIObject("competitions/"+competitions.Rows[i]["icon"],TextAnchor.UpperLeft,(int)(i*scrollWidth)-114, (-131+ bar.rect.height/(2*yp) - scrollWidth/2+10),null); 
			// Closed competitions are drawn at half alpha.
			if(competitions.Rows[i]["open"]=="0") guiteams[i].alpha = 0.5f;

		}
		title = LocaleManager.getLiteral("Select_competition");
		
		title_anim = true;
		has_home_button = true;

		hasFooter = true;

		sel = new GUIObject("newGUI/taula_stats",TextAnchor.UpperRight,0,2,null); 
		sel.st.normal.textColor = Color.white;
		sel.st.padding.top = (int)(22*yp);
		sel.st.padding.left = (int)(28*xp);

		efe = new GUIObject ("newGUI/efecte_bandera",TextAnchor.LowerCenter,0,0,null);
		chincheta = new GUIObject("newGUI/chincheta",TextAnchor.MiddleLeft,300,-100,null);

		// Runs startAnimUpdate from 0 to 1 over one second.
		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f,"onupdate","startAnimUpdate","time",1,"easetype","easeOutCubic"));
		
		has_scrolling = true;
		sel_label = "Competition";

		rtitle = new Rect(sel.rect.xMin + 60*xp, sel.rect.yMin + 5*yp, 300*xp, 44*yp); 

		scrollRect = bar.rect;

		// Seeding x and y from the current rotation makes the first jump start from the current
		// view.
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;

		// Make the rigid body not change rotation
		if (rigidbody)
			rigidbody.freezeRotation = true;
		star = new GUIObject ("newGUI/estrella",TextAnchor.UpperRight, 170, 105,null);

		textTeams = new Rect (sel.rect.xMin + 40 * xp, sel.rect.yMin + 60 * yp, 200 * xp, 36 * yp);
		textLevel = new Rect (sel.rect.xMin + 40 * xp, sel.rect.yMin + 96 * yp, 200 * xp, 36 * yp);
		textMain = new Rect (sel.rect.xMin + 40 * xp, sel.rect.yMin + 132 * yp, 200 * xp, 36 * yp);

		// Four crest slots 36 units apart; the placeholder texture is replaced by
		// loadNewCompetition.
		escudos = new GUIObject[4];
		textTeamNames = new Rect[4];
		for(int i=0; i<4; i++)
		{
			escudos[i] = new GUIObject ("teams/argentina",TextAnchor.UpperRight,240,135+i*36,null);
			textTeamNames[i] = new Rect (escudos[i].rect.xMax - 36 * xp, escudos[i].rect.yMin +42 * yp, 300 * xp, 36 * yp);
		}
		// Must stay last: it needs competitions, guiteams, competition_name and escudos to exist.
		chooseCompetition (0);
	}

	public virtual void startAnimUpdate(float size)
	{
		bar.animAlpha(size);
		sel.animAppearRight(size);
		sel.animAlpha(size);
		efe.animAppearBottom(size);
		efe.animAlpha(size);		
		botNext.animAppearRight(size);
		botNext.animAlpha(size);
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
	}

	public override void CustomUpdate()
	{
	}
	
	public virtual void chooseCompetition(int ind)
	{
		lastSelection = ind;
		competition_name.text = LocaleManager.getLiteral (competitions.Rows[lastSelection]["name"]);
		if(competitions.Rows[lastSelection]["open"]=="0") competition_name.text+=" ("+LocaleManager.getLiteral("not allowed")+")";

		// angle_u becomes the yaw (x) and angle_v the pitch (y) used by LateUpdate.
		jump(int.Parse(competitions.Rows[lastSelection]["angle_u"].ToString()),int.Parse(competitions.Rows[lastSelection]["angle_v"].ToString()));
		selectedTeam = guiteams[lastSelection];

		loadNewCompetition(int.Parse(competitions.Rows[lastSelection]["id"].ToString()));

	}
	
	
	public override void CustomGUI()
	{
		sel.draw();
		chincheta.draw();

		// One star per difficulty point, each shifted 25*xp; difficulty 3 draws at ox, ox+25xp,
		// ox+50xp, then x is restored for the next call.
		float ox = star.rect.x;
		int starDifficulty = int.Parse(competitions.Rows[lastSelection]["difficulty"].ToString ());
		for(int j=0;j<starDifficulty;j++)
		{
			star.draw();
			star.rect.x+=25*xp;
								
		}
		star.rect.x = ox;
		GUI.Label (textTeams, LocaleManager.getLiteral ("Teams") + ": " + teams.Rows.Count, "leftlabelblack");
		GUI.Label (textLevel, LocaleManager.getLiteral ("League_Level") + ": ", "leftlabelblack");

		// Same four-row threshold as loadNewCompetition, so crests and names only show when they
		// were loaded.
		if(teams.Rows.Count>=4)
		{
			GUI.Label (textMain,LocaleManager.getLiteral ("Best_Teams")+": ","leftlabelblack");
			for(int i=0; i<4; i++)
			{
				escudos[i].drawShrink(46);
				
				string nameteam = teams.Rows[i]["name"];
				
				GUI.Label(textTeamNames[i],nameteam,"leftlabelblack");
				
			}
		}
		bar.draw();
		efe.draw();
		
		GUI.Label (rtitle, sel_label);
		

		// The absolute value of scrollCurrentSelection is used as the row index.
		if(lastSelection != Mathf.Abs (scrollCurrentSelection)) {
			chooseCompetition(Mathf.Abs (scrollCurrentSelection));
			fireButtonAnim("team",guiteams[lastSelection].rect);
		}

		startScroll();
		
		for(int i=0; i< competitions.Rows.Count; i++)
		{
			if(i==Mathf.Abs (scrollCurrentSelection))
			{
				// Only the centered icon accepts clicks, and only when the mouse is inside
				// rect_selected and the scroll moved less than 10, so a drag is not taken as a
				// click.
				if(guiteams[i].buttonShrink(130) && rect_selected.Contains(Input.mousePosition) && scrollDist<10)
				{
					fireButtonAnim("next",botNext.rect);
					// For a closed competition the button animation still plays, but the scene
					// change is skipped.
					if(competitions.Rows[lastSelection]["open"]=="0") continue;
					GlobalData.competition = competitions.Rows[lastSelection]["id"];
					if (GlobalData.state==GameState.NEW_GAME)
					{
						// A new game also records the id and localized name in currentcompetition.
						GlobalData.currentcompetition.id_competition = int.Parse(GlobalData.competition);
						GlobalData.currentcompetition.name = LocaleManager.getLiteral (competitions.Rows[lastSelection]["name"]);
					}
					jumpScene("select_team");
				}
			} else
			{
				guiteams[i].drawShrink(130+26);
			}
		}

		endScroll();

		competition_name.draw ();
	}
	public override void CustomPostGUI()
	{

		if(botPrev.button())
			goBack();
	}
	public override void goBack ()
	{
				fireButtonAnim("prev",botPrev.rect);
				// With a saved match the state collapses to SAVED_MATCH before returning to the
				// preview; with a new game the target depends on whether any saved games exist;
				// other states only play the animation.
				if(GlobalData.state == GameState.SAVED_MATCH || GlobalData.state == GameState.SAVED_MATCH_AND_COMPETITION)
				{
						GlobalData.state = GameState.SAVED_MATCH;
						jumpScene ("match_preview");				
				}
				else if(GlobalData.state == GameState.FINAL_TOURNAMENT)
				{	
						jumpScene("main_menu");
						GlobalData.state = GameState.NONE;
				}
				else if(GlobalData.state == GameState.NEW_GAME)
				{
						DataTable games = database.ExecuteQuery("select * from saved_games;");
						if(games.Rows.Count==0) {
								jumpScene("main_menu");
						} else {
						jumpScene("create_competition");
						}
				}
	}

	public override void buttonUpdate (Rect r)
	{
		base.buttonUpdate (r);
		
	}

	/// <summary>
	/// Start (sx, sy) and target (nx, ny) camera angles for the current tween.
	/// </summary>
	float sx,sy,nx,ny;
	
	public virtual void jump(float newx, float newy) {
		nx = newx;
		ny = newy;
		sx = x;
		sy = y;
		// Two-second eased tween that feeds planetAnimUpdate.
		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f,"onupdate","planetAnimUpdate","time",2,"easetype","easeInOutCubic"));
	}
	public virtual void planetAnimUpdate(float size)
	{
		float ini_distance = 40;
		float min_distance = 110;
		// Angles interpolate linearly in the eased value; distance rises from 110 to 150 at size
		// 0.5 and falls back to 110, e.g. size 0.25 and 0.75 both give 130.
		x = sx + (nx-sx)*size;
		y = sy + (ny-sy)*size;
		
		if(size<0.5f)
			distance = min_distance+ini_distance*(size/0.5f);
		else
			distance = min_distance+ini_distance - ini_distance*((size-0.5f)/0.5f);
		
	}	

	/// <summary>
	/// Holds 10 only until the first planetAnimUpdate call.
	/// </summary>
	public float distance = 10.0f;
	
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;

	public int yMinLimit = -20;
	public int yMaxLimit = 80;
	
	private float x = 180.0f;
	private float y = 0.0f;
	
	// Update is called once per frame
	public virtual void LateUpdate () {
		if (target) {
			// Pitch is kept between -20 and 80.
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			// The camera sits distance units behind the target along the rotated view, then moves
			// 20 units to its right so the target appears off-center.
			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
			
			transform.rotation = rotation;
			transform.position = position;			
			transform.position = transform.position + transform.right*20;
			
		}
	}
	
	/// <summary>
	/// Wraps by at most one turn before clamping: 370 becomes 10 and stays 10; -400 becomes -40 and
	/// clamps to -20.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max) {
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}

}
