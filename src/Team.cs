// Un equipo: datos de la tabla teams, su plantilla (portero, diez de campo y suplentes) y las estadisticas del partido en curso.
using System.Collections.Generic;
using System.Linq;

public class Team
{
	public int id, level, shirt_type, selected_shirt;
	public string name, short_name, siglas_name, icon, flag, tactic, col_base, col_overlay, col_dorsal;
	public Player goalkeeper;
	public Player[] players = new Player[0];
	public Player[] substitutes = new Player[0];
	public int goals, gateShots, totalShots, totalPasses, successfullPasses, outsides, corners, faults, yellowCards, redCards, possession;

	public Team(){}

	// Equipo creado sin base de datos, con una plantilla generica de su nivel colocada segun la tactica (p.e. "343").
	public Team(int id, string name, string icon, int level, string flag, int shirt_type, string tactic, int ia, int presupuesto, bool abierto, string short_name, string siglas_name)
	{
		this.id = id;
		this.name = name;
		this.icon = icon;
		this.level = level;
		this.flag = flag;
		this.shirt_type = shirt_type;
		this.tactic = tactic;
		this.short_name = short_name;
		this.siglas_name = siglas_name;
		goalkeeper = new Player(1, siglas_name + " 1", "G", level);
		players = new Player[10];
		for (int i = 0; i < 10; i++) {
			string rol = i < tactic[0] - '0' ? "D" : i < tactic[0] + tactic[1] - 2 * '0' ? "M" : "F";
			players[i] = new Player(i + 2, siglas_name + " " + (i + 2), rol, level);
		}
	}

	public static Team loadTeam(SqliteDatabase db, int id)
	{
		DataTable t = db.ExecuteQuery("select * from teams where id=@p0;", id);
		if (t.Rows.Count == 0) return null;
		Team team = loadTeam(t.Rows[0]);
		team.loadPlayers(db, 0);
		return team;
	}

	public static Team loadTeam(DataRow r)
	{
		Team t = new Team();
		t.id = Player.I(r, "id");
		t.name = r["name"];
		t.short_name = r["short_name"];
		t.siglas_name = r["siglas"];
		t.icon = r["icon"];
		t.flag = r["flag"];
		t.level = Player.I(r, "level");
		t.tactic = r["tactic"];
		t.shirt_type = Player.I(r, "shirt_type");
		t.col_base = r["col_base"];
		t.col_overlay = r["col_overlay"];
		t.col_dorsal = r["col_dorsal"];
		return t;
	}

	private DataTable plantilla(SqliteDatabase db, int id_saved_game)
	{
		if (id_saved_game == 0) return db.ExecuteQuery("select * from players where id_team=@p0 order by dorsal;", id);
		return db.ExecuteQuery("select * from players_stats s, players p where s.id=p.id and s.id_team=@p0 and s.id_saved_game=@p1 order by s.lineup, p.dorsal;", id, id_saved_game);
	}

	// La alineacion con los que pueden jugar (sin lesion ni sancion); los demas quedan de suplentes.
	public void loadPlayers(SqliteDatabase db, int id_saved_game)
	{
		repartir(db, id_saved_game, true);
	}

	// La plantilla en su orden, sin apartar lesionados ni sancionados.
	public void loadAllPlayers(SqliteDatabase db, int id_saved_game)
	{
		repartir(db, id_saved_game, false);
	}

	private void repartir(SqliteDatabase db, int id_saved_game, bool disponibles)
	{
		List<Player> todos = plantilla(db, id_saved_game).Rows.Select(r => Player.loadPlayer(r)).ToList();
		List<Player> orden = disponibles ? todos.Where(p => p.canPlay()).Concat(todos.Where(p => !p.canPlay())).ToList() : todos;
		goalkeeper = orden.FirstOrDefault(p => p.rol == "G");
		players = orden.Where(p => p != goalkeeper && p.rol != "G").Concat(orden.Where(p => p != goalkeeper && p.rol == "G")).Take(10).ToArray();
		substitutes = orden.Where(p => p != goalkeeper && !players.Contains(p)).ToArray();
	}

	// Guarda lo que el partido deja en la plantilla de la partida. En la liga las tarjetas cuentan y sancionan
	// (tres amarillas o una roja: un partido); en las copas solo cuentan goles y asistencias.
	public void savePlayersStats(SqliteDatabase db, int id_saved_game, bool isLeague)
	{
		foreach (Player p in players.Concat(new Player[] { goalkeeper })) {
			if (p == null) continue;
			db.ExecuteNonQuery("update players_stats set goals=goals+@p2, assists=assists+@p3, stamina=@p4 where id=@p0 and id_saved_game=@p1;", p.id, id_saved_game, p.goals, p.assists, p.stamina);
			if (isLeague)
				db.ExecuteNonQuery("update players_stats set yellow_cards=@p2, red_cards=@p3, sanction=@p4 where id=@p0 and id_saved_game=@p1;", p.id, id_saved_game, p.yellow_cards, p.red_cards, (p.yellow_cards >= 3 || p.red_cards > 0) ? 1 : 0);
		}
	}

	public string getEscudoURL()
	{
		return "teams/" + icon;
	}

	public string ShortenName()
	{
		return name != null && name.Length > 14 && !string.IsNullOrEmpty(short_name) ? short_name : name;
	}
}
