using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ModelTests
{
	static string Run(string scene, string script) => Host.Runner.Run(scene, script);

	static SqliteDatabase NuevaBase()
	{
		SqliteDatabase db = Datos.BaseNueva("model");
		GlobalData.penalty_winner = 0;
		return db;
	}

	// A new saved game as MatchOptions makes it once the user has picked competition and team.
	static SavedCompetition Partida(SqliteDatabase db, int competicion, int equipo)
	{
		SavedCompetition s = new SavedCompetition { id = 1, id_competition = competicion, user_team = equipo, name = "test" };
		s.createYear(db, true, null);
		s.save(db);
		s.loadCompetitions(db);
		GlobalData.currentcompetition = s;
		GlobalData.state = GameState.COMPETITION;
		return s;
	}

	// The cup's mission among the user's three.
	static void MisionDeCopa()
	{
		PlayerPrefs.SetInt("mision_hueco_0", Missions.ganar_champions);
		PlayerPrefs.Save();
		Missions.initMisiones();
	}

	static int N(SqliteDatabase db, string sql, params object[] v)
	{
		return int.Parse(db.ExecuteQuery(sql, v).Rows[0]["n"]);
	}

	// The user's fixture of the day, lined up as the competition menu does before the stadium; then the match ends 
	// with that score (user's goals first) through the match_competition_end scene.
	static string Jugar(SqliteDatabase db, int gUsuario, int gRival)
	{
		SavedCompetition s = GlobalData.currentcompetition;
		DataTable t = db.ExecuteQuery("select * from matches where id_saved_game=@p0 and data=@p1 and played=0 and (id_team_1=@p2 or id_team_2=@p2);", s.id, s.data, s.user_team);
		if (t.Rows.Count > 0) {
			Match m = Match.loadMatch(t.Rows[0]);
			m.loadTeams(db);
			GlobalData.team1 = m.id_team_1 == s.user_team ? m.team1 : m.team2;
			GlobalData.team2 = m.id_team_1 == s.user_team ? m.team2 : m.team1;
		}
		GlobalData.goals_1 = gUsuario;
		GlobalData.goals_2 = gRival;
		return Run("match_competition_end", "frames 8");
	}

	[Fact]
	public void SplashBuildsTheDatabaseAndGoesToTheIntro()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "model-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		GlobalData.database = DefaultGUI.database = null;
		string salida = Run("splash", "wait 4; dump; click 50 50; frames 3");
		int intro = salida.IndexOf("scene: intro_sequence");
		Assert.True(intro >= 0, salida);
		Assert.True(salida.IndexOf("scene: main_menu") > intro, salida);
		Assert.Null(GlobalData.database);
	}

	// Groups then knock-out: each day the user's score is recorded, the other fixtures are simulated and the table
	// updated; the top eight go to quarter finals (round 4), then semis (5) and the final (6), won by the user, who
	// gets the cup's mission.
	[Fact]
	public void EndMatchPlaysAGroupsAndKnockoutCompetitionToTheEnd()
	{
		SqliteDatabase db = NuevaBase();
		SavedCompetition s = Partida(db, 19, 1);
		MisionDeCopa();
		Assert.Equal(24, N(db, "select count(*) as n from matches where id_saved_game=1;"));
		string salida = Jugar(db, 3, 1);
		Assert.Contains("scene: summary_match", salida);
		Assert.Equal("competition_menu", GlobalData.exit_scene);
		Assert.Equal(8, N(db, "select count(*) as n from matches where data=1 and played=1;"));
		Assert.Equal(1, N(db, "select count(*) as n from matches where data=1 and (id_team_1=1 and goals_1=3 and goals_2=1 or id_team_2=1 and goals_2=3 and goals_1=1);"));
		Assert.Equal(3, N(db, "select points as n from league_groups where id_team=1;"));
		Assert.Equal(16, N(db, "select sum(played_games) as n from league_groups;"));
		Assert.Equal(2, s.data);
		for (int dia = 0; dia < 8 && GlobalData.exit_scene != "youwinLevel"; dia++) Jugar(db, 4, 0);
		Assert.Equal("youwinLevel", GlobalData.exit_scene);
		Assert.Equal(new[] { 4, 2, 1 }, new[] { 4, 5, 6 }.Select(r => N(db, "select count(*) as n from matches where eliminatoria=1 and round=@p0;", r)));
		Assert.Equal(1, N(db, "select count(*) as n from matches where round=6 and played=1 and (id_team_1=1 or id_team_2=1);"));
		Assert.Equal(100, Competition.getByPK(db, 19, 1).fase);
		Assert.Equal(0, N(db, "select count(*) as n from matches where played=0;"));
		Assert.Equal(1, PlayerPrefs.GetInt("mision_" + Missions.ganar_champions, 0));
	}

	// Two-leg ties: the return leg goes two days later with the sides swapped; a level aggregate sends the user
	// to penalties without recording anything (injuries go down one match, once for the day), and the shoot-out
	// winner then goes through; the user out, the cup goes on to its end with no cup won for the user.
	[Fact]
	public void TwoLegTiesGoToPenaltiesOnALevelAggregate()
	{
		SqliteDatabase db = NuevaBase();
		SavedCompetition s = Partida(db, 3, 9);
		MisionDeCopa();
		Assert.Equal(4, N(db, "select count(*) as n from matches where data=1;"));
		Assert.Equal(4, N(db, "select count(*) as n from matches where data=3 and round=4;"));	// the deciding legs, where the board reads the quarter-finals
		Jugar(db, 2, 0);
		Assert.Equal(3, s.data);
		db.ExecuteNonQuery("update players_stats set injured=5 where id_saved_game=1;");
		string salida = Jugar(db, 0, 2);
		Assert.Contains("scene: PenaltiesLevel", salida);
		Assert.Equal(4, N(db, "select count(*) as n from matches where data=3 and played=0;"));
		GlobalData.penalty_winner = 2;
		Jugar(db, 0, 2);
		Assert.Equal(4, N(db, "select max(injured) as n from players_stats where id_saved_game=1;"));
		Assert.Equal(0, N(db, "select count(*) as n from matches where id_saved_game=1 and data>3 and (id_team_1=9 or id_team_2=9);"));
		Assert.Equal(2, N(db, "select count(*) as n from matches where data=4;"));
		Assert.Equal(3, Competition.getByPK(db, 3, 1).fase);
		for (int dia = 0; dia < 8 && Competition.getByPK(db, 3, 1).fase != 100; dia++) Jugar(db, 1, 0);
		Assert.Equal(100, Competition.getByPK(db, 3, 1).fase);
		Assert.Equal(0, PlayerPrefs.GetInt("mision_" + Missions.ganar_champions, 0));
	}

	// Coins are there at the next start, which the splash loads; edited without their checksum they are 0.
	[Fact]
	public void CoinsSurviveARestartOnlyWithTheirChecksum()
	{
		NuevaBase();
		GlobalData.golden_balls = 0;
		GlobalData.addGoldenBalls(120);
		Assert.True(GlobalData.substractGoldenBalls(20, "test"));
		GlobalData.golden_balls = 0;	// the program ends
		Run("splash", "wait 4");
		Assert.Equal(100, GlobalData.golden_balls);
		Assert.False(GlobalData.substractGoldenBalls(101, "test"));
		PlayerPrefs.SetInt("GoldenBalls", 5000);
		PlayerPrefs.Save();
		Run("splash", "wait 4");
		Assert.Equal(0, GlobalData.golden_balls);
	}

	[Fact]
	public void GamesLeftRefillOnePerHalfHour()
	{
		NuevaBase();
		GlobalData.setGamesLeftLimit(4);
		GlobalData.spendGameLeft();
		GlobalData.spendGameLeft();
		GlobalData.spendGameLeft();
		Assert.Equal(1, GlobalData.getCurrentGamesLeft());
		PlayerPrefs.SetString("GamesLeftLastTime", DateTime.Now.AddMinutes(-75).ToString("yyyy-MM-dd H:mm:ss"));
		Assert.Equal(3, GlobalData.getCurrentGamesLeft());
		Assert.InRange((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("GamesLeftLastTime"))).TotalMinutes, 14, 16);
	}

	[Fact]
	public void MatchPointsGrowWithMarginAndDifficulty()
	{
		GlobalData.setDifficult(1);
		GlobalData.goals_1 = 3;
		GlobalData.goals_2 = 1;
		Assert.Equal(8, GlobalData.calculateMatchPoints());
		GlobalData.goals_1 = 0;
		Assert.Equal(0, GlobalData.calculateMatchPoints());
	}
}
