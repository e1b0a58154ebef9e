// Una competicion (tabla competitions) y, dentro de una partida guardada, su fase y jornada (saved_games_competitions).
// fase: 1 liga o grupos, 2.. rondas eliminatorias, 50 la final, 100 terminada.
public class Competition
{
	public int id, league_groups, number_classified_teams, parent_competition, away_home_cup, fase = 1, round = 1, id_saved_game;
	public string name, icon;
	private int primera_ronda_eliminatoria = 1;

	public static Competition loadCompetition(DataRow r)
	{
		Competition c = new Competition();
		c.id = Player.I(r, "id");
		c.name = r["name"];
		c.icon = r["icon"];
		c.league_groups = Player.I(r, "league_groups");
		c.number_classified_teams = Player.I(r, "number_classified_teams");
		c.parent_competition = Player.I(r, "parent_competition");
		c.away_home_cup = Player.I(r, "away_home_cup");
		return c;
	}

	public static Competition getByPK(SqliteDatabase db, int id)
	{
		DataTable t = db.ExecuteQuery("select * from competitions where id=@p0;", id);
		return t.Rows.Count > 0 ? loadCompetition(t.Rows[0]) : null;
	}

	public static Competition getByPK(SqliteDatabase db, int id, int id_saved_game)
	{
		Competition c = getByPK(db, id);
		if (c == null) return null;
		c.id_saved_game = id_saved_game;
		DataTable t = db.ExecuteQuery("select * from saved_games_competitions where id_saved_game=@p0 and id_competition=@p1;", id_saved_game, id);
		if (t.Rows.Count > 0) {
			c.fase = Player.I(t.Rows[0], "fase");
			c.round = Player.I(t.Rows[0], "round");
		}
		t = db.ExecuteQuery("select min(round) as r from matches where id_saved_game=@p0 and id_competition=@p1 and eliminatoria=1;", id_saved_game, id);
		if (t.Rows[0]["r"] != null) c.primera_ronda_eliminatoria = Player.I(t.Rows[0], "r");
		return c;
	}

	public void update(SqliteDatabase db)
	{
		db.ExecuteNonQuery("update saved_games_competitions set fase=@p2, round=@p3 where id_saved_game=@p0 and id_competition=@p1;", id_saved_game, id, fase, round);
	}

	// Eliminatorias a ida y vuelta (la final siempre a partido unico).
	public bool esEliminatoriIdaYVuelta()
	{
		return away_home_cup == 1 && fase > 1 && fase < 50;
	}

	// Si tras jugar la jornada anterior a "ronda" las eliminatorias quedan resueltas y se pasa a la siguiente ronda.
	public bool pasarDeRonda(int ronda)
	{
		if (fase == 1 || fase == 100) return false;
		return !esEliminatoriIdaYVuelta() || (ronda - primera_ronda_eliminatoria) % 2 == 0;
	}

	public int getNumTeams(SqliteDatabase db)
	{
		return Player.I(db.ExecuteQuery("select count(*) as n from competition_teams where id_competition=@p0;", id).Rows[0], "n");
	}

	public string getEscudoURL()
	{
		return "competitions/" + icon;
	}
}
