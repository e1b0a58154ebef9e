using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu screens driven as a user would, through the player's scenes.
public class ScreensTests
{
	static SqliteDatabase Fresh(int balones = 0)
	{
		SqliteDatabase db = Datos.BaseNueva("screens");
		GlobalData.currentcompetition = null;
		DefaultGUI.commingFromStore = false;
		GlobalData.competition_state = CompetitionState.COMPETITON_MENU;
		GlobalData.state = GameState.MAIN_MENU;
		GlobalData.golden_balls = 0;
		GlobalData.addGoldenBalls(balones);
		Missions.initMisiones();
		Pantalla.SinMisionesPendientes();
		return db;
	}

	static string Run(string scene, string script)
	{
		PlayerPrefs.Save();
		return Host.Runner.Run(scene, script);
	}

	// Middle of the n-th button drawn with that texture in a dump, as "x y".
	static string At(string dump, string tex, int n)
	{
		string l = dump.Split('\n').Where(x => x.StartsWith("button [") && x.Contains("<" + tex + ">")).ElementAt(n);
		float[] r = l.Substring(8, l.IndexOf(']') - 8).Split(',').Select(float.Parse).ToArray();
		return (r[0] + r[2] / 2) + " " + (r[1] + r[3] / 2);
	}

	static int N(SqliteDatabase db, string sql, params object[] v) => int.Parse(db.ExecuteQuery(sql, v).Rows[0]["n"]);

	// A new saved game as select_competition and select_team leave it, confirmed in the options screen.
	static string NewCompetition(int competicion, int equipo, string script)
	{
		GlobalData.state = GameState.NEW_COMPETITION;
		GlobalData.currentcompetition = new SavedCompetition { id = 1, data = 1, id_competition = competicion, user_team = equipo, name = "test" };
		return Run("match_options", "frames 5; " + script + "; click boton_cargar; frames 40");
	}

	[Fact]
	public void CareerLevelsOpenInOrder()
	{
		Fresh();
		PlayerPrefs.SetInt("career_level_1", 1);
		string d = Run("career_levels", "frames 5; dump");
		string o = Run("career_levels", "frames 5; click " + At(d, "newGUI/boto_blanc", 3) + "; frames 40; click " + At(d, "newGUI/boto_blanc", 1) + "; frames 40");
		Assert.DoesNotContain("scene: career_level_4", o);
		Assert.Contains("scene: career_level_2", o);
	}

	// A career level's match (the level's scene, not in this code, sets the state and its CareerConfig): the last minute,
	// the free kick swiped into the top corner, the replay skipped, free kicks taken; a win with no cards passes the level.
	[Fact]
	public void CareerMatchPassesTheLevelByItsCondition()
	{
		SqliteDatabase db = Fresh();
		GlobalData.team1 = Team.loadTeam(db, 1);	// the level's sides and difficulty
		GlobalData.team2 = Team.loadTeam(db, 2);
		GlobalData.Difficult = "EASY";
		try {
			string o = Run("career_levels", "frames 10; click boto_next; frames 40; set GlobalData.state CAREER; set CareerConfig.career_success_condition NoCards; set CareerConfig.goals_offset_2 0; "
				+ "set CareerConfig.minutePart 89; load dayStadiumLevel; frames 10; swipe 640 600 749 275; wait 8; click 640 360; " + string.Concat(Enumerable.Repeat("wait 3; swipe 640 600 640 300; ", 4)) + "wait 10; click boto_next; wait 5");
			Assert.Contains("scene: career_level_1", o);
			Assert.Contains("scene: summary_match", o);
			Assert.Equal(1, PlayerPrefs.GetInt("career_level_1", 0));
		} finally {
			CareerConfig.goals_offset_2 = 1;
			CareerConfig.minutePart = 45;
		}
	}

	// A level drawn where shoot-outs are on goes from the match's end to penalties; the match counts once, after them.
	[Fact]
	public void CareerDrawGoesToPenaltiesAndCountsOnce()
	{
		SqliteDatabase db = Fresh();
		GlobalData.team1 = Team.loadTeam(db, 1);
		GlobalData.team2 = Team.loadTeam(db, 2);
		CareerConfig.career_penalty_shootout = true;
		GlobalData.penalty_winner = 0;	// as the match's start leaves it
		UnityEngine.Random.InitState(7);
		string ronda = "swipe 640 505 640 200; wait 2; click 640 360; frames 5; swipe 640 380 480 380; wait 3; click 640 360; frames 5; ";
		try {
			string o = Run("career_levels", "frames 10; click boto_next; frames 40; set GlobalData.state CAREER; set GlobalData.goals_1 1; set GlobalData.goals_2 1; "
				+ "load match_competition_end; frames 10; " + string.Concat(Enumerable.Repeat(ronda, 8)) + "wait 2");
			int penaltis = o.IndexOf("scene: PenaltiesLevel");
			Assert.True(penaltis > 0 && o.IndexOf("scene: summary_match", penaltis) > penaltis, o);
			Assert.Equal(1, PlayerPrefs.GetInt("mision_" + Missions.jugar_partido_2, 0));
		} finally {
			CareerConfig.career_penalty_shootout = false;
		}
	}

	[Fact]
	public void CareerSkipCostsGoldenBallsOrSendsToTheStore()
	{
		Fresh(1000);
		string o = Run("career_levels", "frames 5; click skip; frames 3; click YES; frames 5; prefs");
		Assert.Contains("career_level_1 = 1", o);
		Assert.Equal(1000 - Coins.skip_career_level, GlobalData.golden_balls);
		o = Run("career_levels", "frames 5; click skip; frames 3; click YES; frames 40");
		Assert.Contains("scene: store", o);
		Assert.Equal(1, PlayerPrefs.GetInt("career_level_1"));
		Assert.Equal(0, PlayerPrefs.GetInt("career_level_2"));
	}

	// The user bar counts up to the reward within a few seconds.
	[Fact]
	public void CareerRestartsAfterAllTenWithTheChallengeReward()
	{
		Fresh();
		for (int i = 1; i <= 10; i++) PlayerPrefs.SetInt("career_level_" + i, 1);
		string o = Run("career_levels", "frames 5; wait 8; dump; click restart; frames 40");
		Assert.Contains("\"1,000\"", o);
		Assert.Contains("scene: career_level_1", o);
		Assert.Equal(1000, GlobalData.golden_balls);
		Assert.False(PlayerPrefs.HasKey("career_level_10"));
	}

	// Unsaved: create opens select_competition (open ones only); saved: listed, continued, deleted.
	[Fact]
	public void CompetitionIsChosenSavedContinuedAndDeleted()
	{
		SqliteDatabase db = Fresh();
		string o = Run("create_competition", "frames 5; swipe 700 600 600 600; wait 3; dump; click competitions/; frames 40; swipe 600 600 700 600; wait 3; click liga_americana; frames 40");
		Assert.Contains("\"Teams: 8\"", o);
		Assert.Contains("(not allowed)", o);
		Assert.Contains("scene: select_team", o);
		Assert.Equal("1", GlobalData.competition);
		Assert.Contains("scene: competition_menu", NewCompetition(1, 1, "click boton_next_petit; frames 2"));
		Assert.Equal(1, N(db, "select dificulty as n from saved_games;"));
		Assert.True(N(db, "select count(*) as n from matches;") > 0);
		Assert.Equal(1, PlayerPrefs.GetInt("DifficultyLevel"));
		o = Run("create_competition", "frames 5; dump; click boton_next; frames 40");
		Assert.Contains("\"Puerto Azul\"", o);
		Assert.Contains("scene: competition_menu", o);
		o = Run("create_competition", "wait 8; click boton_borrar; click NO; click boton_borrar; click YES; frames 40");
		Assert.Equal(0, N(db, "select count(*) as n from saved_games;"));
		Assert.Contains("scene: create_competition\n", o.Substring(o.IndexOf("scene:") + 6));
	}

	[Fact]
	public void OptionsAreSavedAndAppliedForFreePlay()
	{
		Fresh();
		GlobalData.state = GameState.FREE_PLAY;
		string o = Run("match_options", "frames 5; click boton_next_petit; frames 2; click boton_cargar; frames 40; prefs");
		Assert.Contains("DifficultyLevel = 1", o);
		Assert.Contains("Duration = 1", o);
		Assert.Contains("scene: main_menu", o);
	}

	[Fact]
	public void CompetitionMenuShowsStandingsInOrderAndSetsUpTheUserMatch()
	{
		SqliteDatabase db = Fresh();
		NewCompetition(1, 1, "");
		db.ExecuteNonQuery("update league_groups set points=9 where id_team=(select max(id_team) from league_groups where id_competition=1);");
		string primero = db.ExecuteQuery("select t.name from league_groups l, teams t where t.id=l.id_team and l.id_competition=1 order by points desc limit 1;").Rows[0]["name"];
		string o = Run("competition_menu", "frames 10; click STANDINGS; frames 10; dump; click DASHBOARD; frames 5; click boto_next; frames 40");
		Assert.Matches("\"1\"\\s+label \\[[^\\]]*\\] \"" + primero + "\"", o);
		Assert.Contains("scene: match_preview", o);
		Assert.Equal(1, GlobalData.team1.id);
	}

	[Fact]
	public void CompetitionMenuOffersAHarderLevelWhenTooGoodAndGoesBack()
	{
		SqliteDatabase db = Fresh();
		NewCompetition(19, 1, "");
		GlobalData.bTooGood = true;
		string o = Run("competition_menu", "wait 8; dump; click OK; frames 5; key Escape; frames 40");
		Assert.Contains("\"Alert\"", o);
		Assert.Equal(1, N(db, "select dificulty as n from saved_games;"));
		Assert.Equal(1, PlayerPrefs.GetInt("DifficultyLevel"));
		Assert.Contains("scene: create_competition", o);
	}

	// The hub's market: a star player bought with enough golden balls joins the user's team and the market stays shown;
	// with too few, the store.
	[Fact]
	public void StarPlayerBoughtInTheHubJoinsTheTeam()
	{
		SqliteDatabase db = Fresh(5000);
		NewCompetition(1, 1, "");
		string o = Run("competition_menu", "frames 30; click 1000 625; frames 5; click purchase; wait 3; dump");
		int estrella = int.Parse(db.ExecuteQuery("select id from players where name='Diego Salvatierra';").Rows[0]["id"]);
		Assert.Equal(1, N(db, "select count(*) n from players_stats where id=@p0 and id_saved_game=1 and id_team=1;", estrella));
		Assert.Equal(5000 - 1800, GlobalData.golden_balls);
		Assert.True(GameObject.Find("competition_menu").activeSelf);
		Assert.Contains("pijama_row", o.Substring(o.LastIndexOf("boton_inicio")));
		GlobalData.golden_balls = 0;
		Assert.Contains("scene: store", Run("competition_menu", "frames 30; click 1000 625; frames 5; click purchase; frames 30"));
	}

	// The standings button opens the table of the competition's kind: group board, knock-out bracket or league table.
	[Theory]
	[InlineData(19, 1, "\"Group A\"")]
	public void StandingsShowTheTableOfTheCompetition(int competicion, int equipo, string shown)
	{
		Fresh();
		NewCompetition(competicion, equipo, "");
		string o = Run("competition_menu", "wait 8; click STANDINGS; frames 10; dump");
		Assert.DoesNotContain("exception", o);
		Assert.Contains(shown, o);
	}

	// After a match of its international cup, a league's standings show the cup's groups, though the league classifies fewer.
	[Fact]
	public void LeagueStandingsShowItsCupGroupsAfterACupMatch()
	{
		SqliteDatabase db = Fresh();
		NewCompetition(1, 1, "");
		db.ExecuteNonQuery("update competitions set number_classified_teams=4 where id=1;");
		db.ExecuteNonQuery("update matches set played=1 where data<=2;");	// a league day, then a cup day
		GlobalData.currentcompetition.data = 3;
		string o = Run("competition_menu", "wait 8; click STANDINGS; frames 10; dump");
		Assert.DoesNotContain("exception", o);
		Assert.Contains("\"Group A\"", o);
	}

	// A two-leg cup's board opens on its final once it is drawn; before it, each tie with both legs and the aggregate.
	[Fact]
	public void TwoLegCupBoardReachesTheFinal()
	{
		Fresh();
		NewCompetition(3, 9, "");
		string dia = "click DASHBOARD; frames 5; click boto_next; frames 40; set GlobalData.goals_1 2; set GlobalData.goals_2 0; load match_competition_end; frames 10; load competition_menu; wait 8; ";
		string o = Run("competition_menu", string.Concat(Enumerable.Repeat(dia, 5)) + "click STANDINGS; frames 10; dump; click boton_previous_petit; frames 5; dump");
		Assert.DoesNotContain("exception", o);
		string l = string.Join(",", o.Split('\n').Where(x => x.StartsWith("label [")).Select(x => x.Substring(x.IndexOf("] ") + 2)));
		Assert.Contains("\"I. Brava\",\"C. Sol\",\"2\",\"2\",\"4\",\"0\",\"0\",\"0\"", l);
		Assert.Matches("\"Final\",\"Isla Brava\",\"[^\"]+\",\"2\",\"2\",\"0\",\"0\"", l);
	}

	// With no match of the user's left that day, next plays the round: the other fixtures are simulated.
	[Fact]
	public void CompetitionMenuPlaysARoundWithoutTheUser()
	{
		SqliteDatabase db = Fresh();
		NewCompetition(19, 1, "");
		db.ExecuteNonQuery("update matches set played=1 where id_team_1=1 or id_team_2=1;");
		int jugados = N(db, "select sum(played_games) as n from league_groups;");
		Run("competition_menu", "frames 10; click boto_next; frames 40");
		Assert.True(N(db, "select sum(played_games) as n from league_groups;") > jugados);
	}

	// Once every competition of the saved game has ended, next goes to the season's end.
	[Fact]
	public void CompetitionMenuGoesToTheSeasonEndOnceAllIsPlayed()
	{
		SqliteDatabase db = Fresh();
		NewCompetition(1, 1, "");
		db.ExecuteNonQuery("update matches set played=1;");
		db.ExecuteNonQuery("update saved_games_competitions set fase=100;");
		Assert.Contains("scene: season_end", Run("create_competition", "wait 8; click boton_next; frames 40; wait 8; click boto_next; frames 40"));
	}

	[Fact]
	public void DailyRewardsLadder()
	{
		Fresh();
		string o = Run("DailyRewards", "frames 5; prefs");
		Assert.Contains("RewardDays = 0", o);
		Assert.Contains("LastConnection = " + DateTime.Now.ToString("yyyy-MM-dd"), o);
		PlayerPrefs.SetString("LastConnection", DateTime.Now.AddHours(-30).ToString("yyyy-MM-dd HH:mm:ss"));
		PlayerPrefs.SetInt("RewardDays", 1);
		o = Run("DailyRewards", "frames 5; dump");
		Assert.Equal(2, PlayerPrefs.GetInt("RewardDays"));
		Assert.Contains("Day 5", o);
		PlayerPrefs.SetString("LastConnection", DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd HH:mm:ss"));
		Run("DailyRewards", "frames 5");
		Assert.Equal(0, PlayerPrefs.GetInt("RewardDays"));
	}

	// Each card picked is paid as drawn; trying again costs golden balls.
	[Fact]
	public void LotteryPaysThePrizeAndRetriesForGoldenBalls()
	{
		const string retry = "frames 5; click card_0; wait 6; prefs; click button_retry2; click purchase; frames 40";
		Fresh();
		Assert.Contains("scene: store", Run("Lottery", retry));
		PlayerPrefs.SetInt("GamesLeftLimit", 99);
		PlayerPrefs.SetInt("GamesLeftNum", 0);
		int[] Premios() => new[] { PlayerPrefs.GetInt("GoldenBalls"), GlobalData.getCurrentGamesLeft(), Enumerable.Range(61, 10).Sum(c => PlayerPrefs.GetInt("powercard_" + c)) };
		int[] p = Premios();
		Run("Lottery", "frames 5; click card_0; wait 6");
		var l = UnityEngine.Object.FindObjectOfType<Lottery>();
		p[l.lottery_type - 2] += l.lottery_type == 4 ? 1 : l.lottery_val;
		Assert.Equal(p, Premios());
		GlobalData.addGoldenBalls(Coins.loteria);
		string o = Run("Lottery", retry);
		Assert.Equal(GlobalData.golden_balls + Coins.loteria, int.Parse(o.Split("GoldenBalls = ")[1].Split('\n')[0]));
		Assert.Single(o.Split('\n'), l => l.Contains("balonesCallback loteria"));
	}

	[Fact]
	public void ExtraTimeIsBoughtOnlyWithGoldenBalls()
	{
		Fresh();
		Store.prev_scene = "dayStadiumLevel";
		Assert.Contains("scene: match_competition_end", Run("extratime_purchase", "frames 5"));
		Fresh(Coins.compra_minutos_partido);
		Assert.Contains("scene: dayStadiumLevel", Run("extratime_purchase", "frames 5"));
	}

	// The missions screen lists the current missions with their progress; one skipped for golden balls is replaced.
	[Fact]
	public void MissionsScreenListsTheMissionsAndOneSkippedIsReplaced()
	{
		Fresh(5000);
		string antes = Run("ViewMissions", "wait 3; dump");
		Missions.Mission primera = Missions.misiones_actuales[0];
		Assert.Contains("\"" + LocaleManager.getLiteral(primera.description) + "\"", antes);
		Assert.Contains("\"left: 2\"", antes);
		string o = Run("ViewMissions", "wait 3; click skip; frames 5; click YES; wait 3; dump; wait 3");	// the panel ends its animation
		Assert.Equal(4400, GlobalData.golden_balls);
		Assert.NotEqual(primera.id, Missions.misiones_actuales[0].id);
		Assert.Contains("\"" + LocaleManager.getLiteral(Missions.misiones_actuales[0].description) + "\"", o);
	}

	// A tutorial hint shorter than its fade (a short text) fades out and the tutorial closes.
	[Fact]
	public void ShortTutorialHintFadesAndCloses()
	{
		Fresh();
		var vistos = (System.Collections.Generic.Dictionary<string, int>)typeof(TutorialBeginner).GetField("last_group_showed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		vistos.Remove("SelectCompetition");	// its hint not yet seen, as on a new install
		Run("select_competition", "frames 5");
		UnityEngine.Object.FindObjectOfType<SelectCompetition>().setTutorialText("Pick a cup.");
		for (int i = 0; i < 90; i++) EngineHost.Frame();
		Assert.DoesNotContain(EngineHost.Draws, d => d.Text == "Pick a cup.");
	}

	[Theory]
	[InlineData("ViewMissions", "Missions")]
	[InlineData("ViewLogros", "Achievements")]
	[InlineData("Credits", "Support")]
	[InlineData("Champions", "titol_champions")]
	[InlineData("TutorialInGame", "skip")]
	[InlineData("Interstitial", "scene: main_menu")]
	[InlineData("testclick", "scene: select_competition")]
	public void ScreenOpens(string scene, string shown)
	{
		Fresh();
		GlobalData.nextScene = "main_menu";
		string o = Run(scene, "wait 2; dump; key Escape; frames 40");
		Assert.DoesNotContain("exception", o);
		Assert.Contains(shown, o);
	}
}
