/// <summary>
/// Shows a screen that lists saved competitions in a fixed number of slots, or skips to creating a
/// new competition when nothing is saved. CustomStart reads the saved_games table, lays out one row
/// of widgets per slot, and fills slots in query order with each saved competition plus its
/// competition type and team. CustomGUI redraws every slot each frame. A filled slot offers delete
/// and load buttons, and an empty slot offers to start a new competition whose id is one above the
/// highest saved id.
/// </summary>
[System.Serializable]
public class testclick : DefaultGUI
{
	public DefaultGUI.GUIObject[] bar;
	public DefaultGUI.GUIObject[] but;
	public DefaultGUI.GUIObject[] del;
	public UnityEngine.Rect[] tit;
	public UnityEngine.Rect[] desc;
	public DefaultGUI.GUIObject[] guiteams;
	public DataTable saved_games;
	public Team[] teams;
	public SavedCompetition[] competitions;
	public Competition[] competition_type;
	public bool popupDeleteOn;
	public int idCompetitionDelete;
	public DefaultGUI.GUIPopUp popDelete;
	public int maxid;
	private int maxsaved_comp;
	public testclick()
	{
		// Slot count; every per-slot array in CustomStart is sized from it.
		this.maxsaved_comp = 3;
	}
	public override void CustomStart()
	{
		int i;
		GlobalData.state = GameState.START_GAME_MENU;
		GlobalData.competition_state = CompetitionState.NONE;
		this.saved_games = DefaultGUI.database.ExecuteQuery("select * from saved_games;");
		// With no saved rows, maxid has not been raised by any row, so the new competition's id is
		// the field's current value plus one.
		if (this.saved_games.Rows.Count == 0)
		{
			GlobalData.state = GameState.START_GAME_MENU;
			GlobalData.currentcompetition = new SavedCompetition();
			GlobalData.currentcompetition.@data = 1;
			GlobalData.currentcompetition.id = this.maxid + 1;
			DefaultGUI.jumpScene("select_competition");
			return;
		}
		// Layout arrays cover all slots, while competitions, competition_type and teams stay null
		// for slots with no saved row.
		this.bar = new DefaultGUI.GUIObject[this.maxsaved_comp];
		this.but = new DefaultGUI.GUIObject[this.maxsaved_comp];
		this.del = new DefaultGUI.GUIObject[this.maxsaved_comp];
		this.tit = new UnityEngine.Rect[this.maxsaved_comp];
		this.desc = new UnityEngine.Rect[this.maxsaved_comp];
		this.competitions = new SavedCompetition[this.maxsaved_comp];
		this.competition_type = new Competition[this.maxsaved_comp];
		this.teams = new Team[this.maxsaved_comp];
		this.guiteams = new DefaultGUI.GUIObject[this.maxsaved_comp];
		for (i = 0; i < this.maxsaved_comp; i++)
		{
			// Slots are stacked 120 units apart, so three slots sit at y offsets -150, -30 and 90.
			this.bar[i] = new DefaultGUI.GUIObject("newGUI/pastilla_cargar_partida", UnityEngine.TextAnchor.MiddleCenter, -30f, -150 + i * 120, null);
			this.but[i] = new DefaultGUI.GUIObject("newGUI/boton_next", UnityEngine.TextAnchor.MiddleCenter, 240f, -150 + i * 120, null);
			// The title and description rects are anchored to the slot bar's scaled corner, with
			// the description 42 scaled units below the title.
			this.tit[i] = new UnityEngine.Rect(this.bar[i].rect.xMin + 90 * DefaultGUI.xp, this.bar[i].rect.yMin + 5 * DefaultGUI.yp, 310 * DefaultGUI.xp, 40 * DefaultGUI.yp);
			this.desc[i] = new UnityEngine.Rect(this.bar[i].rect.xMin + 90 * DefaultGUI.xp, this.bar[i].rect.yMin + 47 * DefaultGUI.yp, 410 * DefaultGUI.xp, 40 * DefaultGUI.yp);
		}
		for (i = 0; i < this.saved_games.Rows.Count; i++)
		{
			this.competitions[i] = SavedCompetition.loadCompetition(this.saved_games.Rows[i]);
			// Tracks the highest saved id so that a new competition created from an empty slot
			// gets maxid + 1.
			if (this.competitions[i].id > this.maxid)
			{
				this.maxid = this.competitions[i].id;
			}
			// Builds the query by concatenating the stored id and takes the first matching row.
			DataTable data = DefaultGUI.database.ExecuteQuery(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("select * from competitions where id = ", (object)this.competitions[i].id_competition), ";"));
			this.competition_type[i] = Competition.loadCompetition(data[0]);
			data = DefaultGUI.database.ExecuteQuery(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("select * from teams where id = ", (object)this.competitions[i].user_team), ";"));
			this.teams[i] = Team.loadTeam(data[0]);
			// Divides the bar's scaled corner by xp/yp to return to unscaled units, then shifts
			// the crest by a net -15 on both axes.
			this.guiteams[i] = new DefaultGUI.GUIObject(this.teams[i].getEscudoURL(), UnityEngine.TextAnchor.UpperLeft, this.bar[i].rect.xMin / DefaultGUI.xp + 15 - 30, this.bar[i].rect.yMin / DefaultGUI.yp + 10 - 30, null);
			this.del[i] = new DefaultGUI.GUIObject("newGUI/boton_borrar", UnityEngine.TextAnchor.MiddleCenter, 164f, -150 + i * 120, null);
		}
		this.popDelete = new DefaultGUI.GUIPopUp(LocaleManager.getLiteral("Delete_saved_competition"), LocaleManager.getLiteral("Sure_to_delete_competition"), LocaleManager.getLiteral("YES"), LocaleManager.getLiteral("NO"), false);
		this.title = LocaleManager.getLiteral("Saved_competitions");
		this.has_bg = true;
		this.title_anim = true;
		this.has_home_button = true;
		this.hasFooter = true;
	}
	public virtual void startAnimUpdate(float size)
	{
	}
	public override void CustomUpdate()
	{
	}
	public override void CustomGUI()
	{
		// Stops drawing once a scene jump has started, so no further button can trigger another
		// jump.
		if (DefaultGUI.jumpingScene)
		{
			return;
		}
		// Disables every control drawn after this point in the pass while a delete is pending.
		if (this.popupDeleteOn)
		{
			UnityEngine.GUI.enabled = false;
		}
		for (int i = 0; i < this.maxsaved_comp; i++)
		{
			this.bar[i].draw();
			// A null entry marks an empty slot.
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.competitions[i], null))
			{
				UnityEngine.GUI.Label(this.tit[i], this.teams[i].name, "leftlabelwhite");
				UnityEngine.GUI.Label(this.desc[i], this.competition_type[i].name, "leftlabelblack");
				this.guiteams[i].drawShrink(30f);
				// Only records which slot to delete and raises the confirmation flag; nothing is
				// removed here.
				if (this.del[i].button())
				{
					this.popupDeleteOn = true;
					this.idCompetitionDelete = i;
				}
				// Loads the competition's data from the database before leaving for the
				// competition menu.
				if (this.but[i].buttonShrink(5f))
				{
					GlobalData.state = GameState.COMPETITION_SAVED;
					GlobalData.currentcompetition = this.competitions[i];
					GlobalData.currentcompetition.loadCompetitions(DefaultGUI.database);
					DefaultGUI.jumpScene("competition_menu");
				}
			}
			else
			{
				UnityEngine.GUI.Label(this.tit[i], LocaleManager.getLiteral("Empty_slot"), "leftlabelwhite");
				UnityEngine.GUI.Label(this.desc[i], LocaleManager.getLiteral("Create_new_competition"), "leftlabelblack");
				// Sets up a fresh competition the same way as the no-saves path in CustomStart.
				if (this.but[i].buttonShrink(5f))
				{
					GlobalData.state = GameState.START_GAME_MENU;
					GlobalData.currentcompetition = new SavedCompetition();
					GlobalData.currentcompetition.@data = 1;
					GlobalData.currentcompetition.id = this.maxid + 1;
					DefaultGUI.jumpScene("select_competition");
				}
			}
		}
	}
	public override void goBack()
	{
		// Plays the back-button animation before switching to the main menu.
		this.fireButtonAnim("prev", DefaultGUI.botPrev.rect);
		DefaultGUI.jumpScene("main_menu");
		GlobalData.state = GameState.MAIN_MENU;
	}
}
