using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MatchTests
{
	// A fresh database and a saved league with the user's next fixture, as MatchOptions leaves it.
	static void NuevaPartida()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "match-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		SqliteDatabase.initializeDB("main");
		SqliteDatabase db = new SqliteDatabase();
		db.Open("main.bytes");
		GlobalData.database = DefaultGUI.database = db;
		SavedCompetition s = new SavedCompetition { id = 1, id_competition = 1, user_team = 1, name = "test" };
		s.createYear(db, true, null);
		s.save(db);
		s.loadCompetitions(db);
		GlobalData.currentcompetition = s;
		GlobalData.state = GameState.COMPETITION;
		GlobalData.Control = "2BUTTONS";
		GlobalData.penalty_winner = 0;
		GlobalData.team1 = Team.loadTeam(db, 1);
		GlobalData.team2 = Team.loadTeam(db, 2);
	}

	// GameObject.Find("gk") etc. in the scene the test loads by hand, frame by frame.
	static GameObject Abre(string escena)
	{
		EngineHost.LoadScene(escena);
		EngineHost.Frame();
		return GameObject.Find("CompleteBall");
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) EngineHost.Frame();
	}

	[Fact]
	public void ShootOutRules()
	{
		GlobalData.resetPenaltyStats();
		GlobalData.team0PenaltyResult = new[] { 1, 1, 1, 0, 0 };
		GlobalData.team1PenaltyResult = new[] { -1, -1, -1, 0, 0 };
		Assert.Equal(0, GlobalData.checkPenaltyResult());	// 3-0 with two kicks each left
		GlobalData.team0PenaltyResult = new[] { 1, 1, 0, 0, 0 };
		GlobalData.team1PenaltyResult = new[] { -1, -1, 0, 0, 0 };
		Assert.Equal(-1, GlobalData.checkPenaltyResult());
		GlobalData.team0PenaltyResult = new[] { 1, 1, 1, 1, 1 };
		GlobalData.team1PenaltyResult = new[] { 1, 1, 1, 1, 1 };
		Assert.Equal(-1, GlobalData.checkPenaltyResult());	// level after five: sudden death
		GlobalData.penaltyGoal = false;
		GlobalData.updatePenaltyStatus(0);
		GlobalData.penaltyGoal = true;
		GlobalData.updatePenaltyStatus(1);
		Assert.Equal(1, GlobalData.penaltyRonda);
		Assert.Equal(1, GlobalData.checkPenaltyResult());
	}
}
