// Una partida guardada del modo competicion (tabla saved_games) con sus competiciones, su calendario y sus plantillas.
using System.Collections.Generic;
using System.Linq;

public class SavedGameCompetitions
{
	public int id_competition, fase;
	public Competition competition;
}

public class SavedCompetition
{
	public int id, id_competition, user_team, data = 1, dificulty, match_time, control, season;
	public string name;
	public Team teaminfo;
	public SavedGameCompetitions[] competitions = new SavedGameCompetitions[0];

	public static SavedCompetition loadCompetition(DataRow r)
	{
		SavedCompetition s = new SavedCompetition();
		s.id = Player.I(r, "id");
		s.id_competition = Player.I(r, "id_competition");
		s.user_team = Player.I(r, "user_team");
		s.data = Player.I(r, "data");
		s.dificulty = Player.I(r, "dificulty");
		s.match_time = Player.I(r, "match_time");
		s.control = Player.I(r, "control");
		s.season = Player.I(r, "season");
		s.name = r["name"];
		return s;
	}

	public void save(SqliteDatabase db)
	{
		db.ExecuteNonQuery("insert or replace into saved_games (id, id_competition, user_team, data, dificulty, match_time, control, season, name) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8);",
			id, id_competition, user_team, data, dificulty, match_time, control, season, name);
	}

	public void update(SqliteDatabase db)
	{
		db.ExecuteNonQuery("update saved_games set data=@p1, season=@p2, user_team=@p3 where id=@p0;", id, data, season, user_team);
	}

	public void delete(SqliteDatabase db)
	{
		foreach (string t in new string[] { "matches", "league_groups", "players_stats", "saved_games_competitions" })
			db.ExecuteNonQuery("delete from " + t + " where id_saved_game=@p0;", id);
		db.ExecuteNonQuery("delete from saved_games where id=@p0;", id);
	}

	// La competicion principal primero.
	public void loadCompetitions(SqliteDatabase db)
	{
		competitions = db.ExecuteQuery("select * from saved_games_competitions where id_saved_game=@p0 order by id_competition<>@p1, id_competition;", id, id_competition).Rows
			.Select(r => new SavedGameCompetitions { id_competition = Player.I(r, "id_competition"), fase = Player.I(r, "fase"),
				competition = Competition.getByPK(db, Player.I(r, "id_competition"), id) }).ToArray();
		teaminfo = Team.loadTeam(db, user_team);
	}

	// 1 liga o copa (su tabla, o su cuadro una vez en eliminatorias), 2 competicion con grupos, 0 si la partida no la juega.
	public int getCompetitionType(int idComp)
	{
		SavedGameCompetitions c = competitions.FirstOrDefault(s => s.id_competition == idComp);
		return c == null ? 0 : c.competition.league_groups > 1 ? 2 : 1;
	}

	public bool hasNationalLeague()
	{
		return competitions.Any(s => s.competition.league_groups == 1);
	}

	public bool hasInternationalLeague()
	{
		return competitions.Any(s => s.competition.league_groups != 1);
	}

	// La competicion con grupos o eliminatorias; sin ella, la principal.
	public SavedGameCompetitions getInternationalLeague()
	{
		return competitions.FirstOrDefault(s => s.competition.league_groups != 1) ?? competitions.FirstOrDefault();
	}

	public bool hasFinished()
	{
		return competitions.Length > 0 && competitions.All(s => s.fase == 100);
	}

	// Tras una jornada: la fecha pasa al proximo dia con partidos por jugar (las eliminatorias dejan dias sin partidos).
	public void nextRound(Match partido)
	{
		SqliteDatabase db = GlobalData.database;
		DataTable t = db.ExecuteQuery("select min(data) as d from matches where id_saved_game=@p0 and played=0;", id);
		if (t.Rows[0]["d"] != null) data = Player.I(t.Rows[0], "d");
		update(db);
	}

	// Temporada nueva: calendario de la competicion principal y de su competicion internacional (parent_competition),
	// que juegan en dias alternos. Una partida nueva (nueva) copia ademas las plantillas a players_stats.
	// equipos: los participantes de la principal, o null para los de competition_teams.
	public void createYear(SqliteDatabase db, bool nueva, int[] equipos)
	{
		season++;
		data = 1;
		foreach (string t in new string[] { "matches", "league_groups", "saved_games_competitions" })
			db.ExecuteNonQuery("delete from " + t + " where id_saved_game=@p0;", id);
		if (nueva) {
			db.ExecuteNonQuery("delete from players_stats where id_saved_game=@p0;", id);
			db.ExecuteNonQuery("insert into players_stats (id, id_saved_game, id_team, lineup) select id, @p0, id_team, dorsal from players;", id);
		}
		List<Competition> comps = new List<Competition> { Competition.getByPK(db, id_competition) };
		if (comps[0].parent_competition > 0) comps.Add(Competition.getByPK(db, comps[0].parent_competition));
		Match.startPartidosGeneration();
		for (int k = 0; k < comps.Count; k++) {
			Competition c = comps[k];
			int paso = comps.Count, dia = k + 1;
			int[] eq = (k == 0 && equipos != null) ? equipos : db.ExecuteQuery("select id_team from competition_teams where id_competition=@p0 order by id_team;", c.id).Rows.Select(r => Player.I(r, "id_team")).ToArray();
			if (c.league_groups > 0) {
				for (int g = 0; g < c.league_groups; g++) {
					int[] grupo = eq.Where((e, i) => i % c.league_groups == g).ToArray();
					foreach (int e in grupo)
						db.ExecuteNonQuery("insert into league_groups (id_saved_game, id_competition, id_team, group_number) values (@p0, @p1, @p2, @p3);", id, c.id, e, g);
					List<int[]> cal = calendarioLiga(grupo, c.league_groups == 1 ? 2 : 1);
					for (int j = 0; j < cal.Count; j++)
						Match.generarPartido(cal[j][1], cal[j][2], cal[j][0], g, id, c.id, false, (cal[j][0] - 1) * paso + dia, j);
				}
			} else {
				// Una copa empieza de modo que la vuelta de cuartos quede en la ronda 4, donde el cuadro (FinalsGames) la lee;
				// a partido unico, semifinales 5 y final 6; a ida y vuelta, la ida de cuartos en la 3, semifinales 5 y 6, final 7.
				c.fase = 2;
				c.round = 7 - (int)System.Math.Round(System.Math.Log(eq.Length, 2)) - c.away_home_cup;
				for (int j = 0; j < eq.Length / 2; j++) {
					Match.generarPartido(eq[2 * j], eq[2 * j + 1], c.round, 0, id, c.id, true, dia, j);
					if (c.away_home_cup == 1) Match.generarPartido(eq[2 * j + 1], eq[2 * j], c.round + 1, 0, id, c.id, true, dia + 2 * paso, j);
				}
			}
			db.ExecuteNonQuery("insert into saved_games_competitions (id_saved_game, id_competition, fase, round) values (@p0, @p1, @p2, @p3);", id, c.id, c.fase, c.round);
		}
		Match.insertarPartidos(db);
	}

	// Todos contra todos por el metodo del circulo: {jornada, local, visitante}; con dos vueltas, la segunda invierte campos.
	private static List<int[]> calendarioLiga(int[] equipos, int vueltas)
	{
		List<int> c = equipos.ToList();
		if (c.Count % 2 == 1) c.Add(-1);
		int n = c.Count;
		List<int[]> res = new List<int[]>();
		for (int r = 0; r < n - 1; r++) {
			for (int i = 0; i < n / 2; i++) {
				int a = c[i], b = c[n - 1 - i];
				if (a < 0 || b < 0) continue;
				if ((r + i) % 2 == 1) { int x = a; a = b; b = x; }
				res.Add(new int[] { r + 1, a, b });
				if (vueltas == 2) res.Add(new int[] { r + n, b, a });
			}
			c.Insert(1, c[n - 1]);
			c.RemoveAt(n);
		}
		return res.OrderBy(p => p[0]).ToList();
	}
}
