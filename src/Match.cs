// Un partido del calendario de una partida guardada (tabla matches): generacion, resultado simulado,
// clasificacion de la liga y reglas de las eliminatorias.
using System.Collections.Generic;
using System.Linq;

public class Match
{
	public int id, id_saved_game, id_competition, data, round, eliminatoria, group_number, id_team_1, id_team_2, goals_1, goals_2, penalty_winner, played;
	public Team team1, team2;
	private int orden;
	private static List<Match> pendientes = new List<Match>();
	private static System.Random random = new System.Random();

	public static Match loadMatch(DataRow r)
	{
		Match m = new Match();
		m.id = Player.I(r, "id");
		m.id_saved_game = Player.I(r, "id_saved_game");
		m.id_competition = Player.I(r, "id_competition");
		m.data = Player.I(r, "data");
		m.round = Player.I(r, "round");
		m.eliminatoria = Player.I(r, "eliminatoria");
		m.group_number = Player.I(r, "group_number");
		m.id_team_1 = Player.I(r, "id_team_1");
		m.id_team_2 = Player.I(r, "id_team_2");
		m.goals_1 = Player.I(r, "goals_1");
		m.goals_2 = Player.I(r, "goals_2");
		m.penalty_winner = Player.I(r, "penalty_winner");
		m.played = Player.I(r, "played");
		return m;
	}

	public void loadTeams(SqliteDatabase db)
	{
		team1 = Team.loadTeam(db, id_team_1);
		team2 = Team.loadTeam(db, id_team_2);
	}

	public static void startPartidosGeneration()
	{
		pendientes.Clear();
	}

	public static void generarPartido(int team1, int team2, int round, int group_number, int id_saved_game, int id_competition, bool eliminatoria, int data, int orden)
	{
		pendientes.Add(new Match { id_team_1 = team1, id_team_2 = team2, round = round, group_number = group_number, id_saved_game = id_saved_game,
			id_competition = id_competition, eliminatoria = eliminatoria ? 1 : 0, data = data, orden = orden });
	}

	public static void insertarPartidos(SqliteDatabase db)
	{
		foreach (Match m in pendientes.OrderBy(m => m.data).ThenBy(m => m.orden))
			db.ExecuteNonQuery("insert into matches (id_saved_game, id_competition, data, round, eliminatoria, group_number, id_team_1, id_team_2) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7);",
				m.id_saved_game, m.id_competition, m.data, m.round, m.eliminatoria, m.group_number, m.id_team_1, m.id_team_2);
		pendientes.Clear();
	}

	public void update(SqliteDatabase db)
	{
		db.ExecuteNonQuery("update matches set goals_1=@p1, goals_2=@p2, penalty_winner=@p3, played=@p4 where id=@p0;", id, goals_1, goals_2, penalty_winner, played);
	}

	// Resultado sin jugar: como GlobalData.playMatchRandomResultado, mas goles cuanto mas nivel; la tanda de penaltis
	// queda sorteada por si la eliminatoria la necesita.
	public void playRandomMatch(SqliteDatabase db)
	{
		goals_1 = random.Next((ataque(db, id_team_1) + 1) * 2);
		goals_2 = random.Next((ataque(db, id_team_2) + 1) * 2);
		penalty_winner = random.Next(2) + 1;
		played = 1;
		update(db);
	}

	private static int ataque(SqliteDatabase db, int id_team)
	{
		int nivel = Player.I(db.ExecuteQuery("select level from teams where id=@p0;", id_team).Rows[0], "level");
		return System.Math.Min(3, System.Math.Max(1, (nivel - 70) / 10 + 1));
	}

	// Uno de cada veinte partidos deja lesionado de 1 a 3 jornadas a un jugador de cada equipo.
	public void randomInjures(SqliteDatabase db)
	{
		foreach (int t in new int[] { id_team_1, id_team_2 })
			if (random.Next(20) == 0)
				db.ExecuteNonQuery("update players_stats set injured=@p2 where id_saved_game=@p0 and id=(select id from players_stats where id_saved_game=@p0 and id_team=@p1 order by random() limit 1);",
					id_saved_game, t, random.Next(1, 4));
	}

	public void procesarResultadoPartido(SqliteDatabase db, int id_saved_game, int id_competition)
	{
		sumar(db, id_saved_game, id_competition, id_team_1, goals_1, goals_2);
		sumar(db, id_saved_game, id_competition, id_team_2, goals_2, goals_1);
	}

	private static void sumar(SqliteDatabase db, int id_saved_game, int id_competition, int id_team, int gf, int gc)
	{
		db.ExecuteNonQuery("update league_groups set played_games=played_games+1, won_games=won_games+@p3, draw_games=draw_games+@p4, losed_games=losed_games+@p5, goals_favour=goals_favour+@p6, goals_against=goals_against+@p7, points=points+@p8 where id_saved_game=@p0 and id_competition=@p1 and id_team=@p2;",
			id_saved_game, id_competition, id_team, gf > gc ? 1 : 0, gf == gc ? 1 : 0, gf < gc ? 1 : 0, gf, gc, gf > gc ? 3 : gf == gc ? 1 : 0);
	}

	public int getGanador()
	{
		if (goals_1 != goals_2) return goals_1 > goals_2 ? id_team_1 : id_team_2;
		return penalty_winner == 2 ? id_team_2 : id_team_1;
	}

	// El partido de ida de esta vuelta: la misma eliminatoria con los campos cambiados, jugado antes.
	public Match getPartidoDeIda(SqliteDatabase db)
	{
		DataTable t = db.ExecuteQuery("select * from matches where id_saved_game=@p0 and id_competition=@p1 and eliminatoria=1 and id_team_1=@p2 and id_team_2=@p3 and data<@p4 order by data desc limit 1;",
			id_saved_game, id_competition, id_team_2, id_team_1, data);
		return t.Rows.Count > 0 ? loadMatch(t.Rows[0]) : null;
	}

	// Ganador de la eliminatoria por el global de ida y vuelta; con empate, el de los penaltis de la vuelta.
	public int getGanadorEliminatoria(SqliteDatabase db)
	{
		Match ida = getPartidoDeIda(db);
		if (ida == null) return getGanador();
		int g1 = goals_1 + ida.goals_2, g2 = goals_2 + ida.goals_1;
		if (g1 != g2) return g1 > g2 ? id_team_1 : id_team_2;
		return penalty_winner == 2 ? id_team_2 : id_team_1;
	}

	// Si el partido del usuario, que acaba g1 (suyos) a g2, deja empatada la eliminatoria (con la ida si es a ida y vuelta).
	public bool irAPenaltis(SqliteDatabase db, int user_team, int fase, int away_home_cup, int g1, int g2)
	{
		if (fase == 1 || (id_team_1 != user_team && id_team_2 != user_team)) return false;
		if (away_home_cup == 1) {
			Match ida = getPartidoDeIda(db);
			if (ida != null) {
				bool local = id_team_1 == user_team;
				g1 += local ? ida.goals_2 : ida.goals_1;
				g2 += local ? ida.goals_1 : ida.goals_2;
			}
		}
		return g1 == g2;
	}
}
