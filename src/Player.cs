// Ficha de un jugador: datos de la tabla players y, dentro de una partida guardada, sus estadisticas de players_stats.
using System;
using System.Linq;
using UnityEngine;

public class Player
{
	public int id, id_team, id_team_new, dorsal;
	public string name, rol;
	public int speed, shoot, technique, defense, strength, stamina = 99;
	public float average;
	public int average_plus, powerup;
	public int goals, assists, yellow_cards, yellow_cards_init, red_cards, red_cards_init, sanction, injured;
	public int botas_color, guants_color;
	public DataRow extra_info;

	public Player(){}

	// Jugador generico de un equipo creado sin base de datos: todas las caracteristicas al nivel del equipo.
	public Player(int dorsal, string name, string rol, int nivel)
	{
		this.dorsal = dorsal;
		this.name = name;
		this.rol = rol;
		speed = shoot = technique = defense = strength = nivel;
		Average();
	}

	public static int I(DataRow r, string col)
	{
		string v = r[col];
		return string.IsNullOrEmpty(v) ? 0 : (int)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static Player loadPlayer(SqliteDatabase db, int id)
	{
		DataTable t = db.ExecuteQuery("select * from players where id=@p0;", id);
		return t.Rows.Count > 0 ? loadPlayer(t.Rows[0]) : null;
	}

	// Lee una fila de players, o de players_stats unida a players (las columnas de estadisticas son opcionales).
	public static Player loadPlayer(DataRow r)
	{
		Player p = new Player();
		p.id = I(r, "id");
		p.id_team = p.id_team_new = I(r, "id_team");
		p.name = r["name"];
		p.rol = r["rol"];
		p.dorsal = I(r, "dorsal");
		p.speed = I(r, "speed");
		p.shoot = I(r, "shoot");
		p.technique = I(r, "technique");
		p.defense = I(r, "defense");
		p.strength = I(r, "strength");
		p.botas_color = I(r, "botas_color");
		p.guants_color = I(r, "guants_color");
		p.setStats(r);
		p.Average();
		return p;
	}

	private void setStats(DataRow r)
	{
		if (r["id_saved_game"] == null) return;
		id_team_new = I(r, "id_team");
		goals = I(r, "goals");
		assists = I(r, "assists");
		yellow_cards = yellow_cards_init = I(r, "yellow_cards");
		red_cards = red_cards_init = I(r, "red_cards");
		sanction = I(r, "sanction");
		injured = I(r, "injured");
		stamina = I(r, "stamina");
		average_plus = I(r, "average_plus");
		powerup = I(r, "powerup");
	}

	public void loadStats(SqliteDatabase db, int id_saved_game)
	{
		DataTable t = db.ExecuteQuery("select * from players_stats where id=@p0 and id_saved_game=@p1;", id, id_saved_game);
		if (t.Rows.Count > 0) setStats(t.Rows[0]);
		Average();
	}

	// Como loadStats, creando antes sus estadisticas en la partida (en el equipo dado) si aun no las tiene.
	public void loadStats(SqliteDatabase db, int id_saved_game, int id_team_defecto)
	{
		db.ExecuteNonQuery("insert or ignore into players_stats (id, id_saved_game, id_team, lineup) values (@p0, @p1, @p2, 99);", id, id_saved_game, id_team_defecto);
		loadStats(db, id_saved_game);
	}

	public void Average()
	{
		average = Mathf.Min(99, (speed + shoot + technique + defense + strength) / 5 + average_plus);
	}

	public bool canPlay()
	{
		return injured < 1 && sanction < 1;
	}

	// Valor de una caracteristica para el partido, con las mejoras ganadas en la loteria.
	public float getMatchStat(string stat)
	{
		int v = stat == "speed" ? speed : stat == "shoot" ? shoot : stat == "defense" ? defense : stat == "technique" ? technique : strength;
		return Mathf.Min(99, v + average_plus);
	}

	public static void sortByAV(ref Player[] players)
	{
		players = players.OrderByDescending(p => p.average).ToArray();
	}

	// "Nombre Apellido" -> "N. Apellido"
	public static string ShortenName(string name)
	{
		if (name == null) return string.Empty;
		int i = name.IndexOf(' ');
		return i > 0 ? name[0] + ". " + name.Substring(i + 1) : name;
	}
}
