using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
	// A fresh database and a saved league with the user's next fixture, as MatchOptions leaves it.
	static void NuevaPartida()
	{
		SqliteDatabase db = Datos.BaseNueva("match");
		SavedCompetition s = new SavedCompetition { id = 1, id_competition = 1, user_team = 1, name = "test" };
		s.createYear(db, true, null);
		s.save(db);
		s.loadCompetitions(db);
		GlobalData.currentcompetition = s;
		GlobalData.state = GameState.COMPETITION;
		GlobalData.Control = "2BUTTONS";
		GlobalData.penalty_winner = 0;
		GlobalData.penaltyShoot = GlobalData.penaltyGoal = GlobalData.penaltyOut = GlobalData.keeperControlled = false;
		GlobalData.extraTimeState = GlobalData.endGameState = GlobalData.halftimeState = GlobalData.MATCH_EVENTO = false;
		GlobalData.team1 = Team.loadTeam(db, 1);
		GlobalData.team2 = Team.loadTeam(db, 2);
	}

	const string Tiro = "swipe 1150 570 1160 575; ";	// on the 2BUTTONS shoot button
	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) EngineHost.Frame();
	}

	// The fixture set up by the competition menu's Next; the host loads the stadium the missing preview screen names.
	// One goal from the kick-off, the ball won back with the stick and a second goal, full time, the stats, the end.
	[Fact]
	public void StadiumMatchFromTheCompetitionMenuToTheEnd()
	{
		NuevaPartida();
		GlobalData.TestMode = true;
		string palo = string.Concat(Enumerable.Repeat("swipe 230 490 380 490; ", 4));	// stick to the right
		string o = Host.Runner.Run("competition_menu", "click Next; load sma_dayStadiumLevel; frames 40; " + Tiro + "wait 8; click 640 360; frames 40; "
			+ palo + Tiro + "wait 3; dump; wait 8; click 640 360; wait 35; click boto_next; wait 32.5; dump; wait 8; click boto_next; frames 5");
		GlobalData.TestMode = false;
		int fin = o.IndexOf("scene: match_competition_end");
		Assert.True(fin > o.IndexOf("scene: sma_dayStadiumLevel"), o);
		Assert.Contains("\"2\"", o.Substring(0, fin));
		Assert.Contains("\"90\"", o.Substring(0, fin));
		Assert.Equal(2, GlobalData.goals_1);
		Assert.Equal(0, GlobalData.goals_2);
		Assert.Equal(2, GlobalData.team1.goals);
		Assert.Equal(2, GlobalData.team1.totalShots);
		Assert.Equal(2, GlobalData.team1.gateShots);
		Assert.Equal(2, GlobalData.stats_goals_teams.Length);
	}

	// A career match that starts with the user's free kick: a swipe on the free-kick camera scores.
	[Fact]
	public void FreeKickTakenWithASwipe()
	{
		NuevaPartida();
		GlobalData.state = GameState.CAREER;
		CareerConfig.part = 2;	// second half from minute 45, starting with the user's free kick 500 ahead, 80 aside
		CareerConfig.minutePart = 45;
		CareerConfig.eventType = 1;
		CareerConfig.teamDidEvent = 0;
		CareerConfig.xPosStrikerCoordinates = 500;
		CareerConfig.zPosStrikerCoordinates = 80;
		string o = Host.Runner.Run("dayStadiumLevel", "frames 10; dump; swipe 640 600 640 300; wait 2");
		GlobalData.state = GameState.COMPETITION;
		Assert.Contains("flecha4", o);	// the swipe hint over the ball
		Assert.Equal(1, GlobalData.goals_1 - CareerConfig.goals_offset_1);
	}

	// Five rounds: the user shoots high in the middle and dives left as keeper; the board fills, a winner, EndMatch once.
	[Fact]
	public void PenaltyShootOutEndsWithAWinner()
	{
		NuevaPartida();
		GlobalData.state = GameState.Penalties;
		UnityEngine.Random.InitState(7);
		string ronda = "swipe 640 505 640 200; wait 2; click 640 360; frames 5; swipe 640 380 480 380; wait 3; click 640 360; frames 5; ";
		string o = Host.Runner.Run("PenaltiesLevel", "frames 10; " + string.Concat(Enumerable.Repeat(ronda, 8)) + "wait 2");
		GlobalData.state = GameState.COMPETITION;
		Assert.NotEqual(0, GlobalData.penalty_winner);
		Assert.Single(o.Split('\n'), l => l.StartsWith("scene: summary_match"));
		Assert.Contains(1, GlobalData.team0PenaltyResult);
		Assert.Contains(GlobalData.team1PenaltyResult, r => r != 0);
	}

	static GameObject Penalti(Vector3 fuerza, bool sinPortero)
	{
		NuevaPartida();
		Host.Runner.Run("PenaltiesLevel", "frames 2");
		if (sinPortero) GameObject.Find("gk").SetActive(false);
		GlobalData.keeperControlled = false;
		GlobalData.penaltyForce = fuerza;
		GlobalData.penaltyShoot = true;
		return GameObject.Find("CompleteBall");
	}

	// ballPhysics: the net keeps a goal inside; the post and the bar send the ball back out. Returns the furthest z.
	static float Tiro3D(Vector3 fuerza)
	{
		GameObject b = Penalti(fuerza, true);
		float maxZ = 0;
		for (int i = 0; i < 60; i++) { EngineHost.Frame(); maxZ = Mathf.Max(maxZ, b.transform.position.z); }
		return maxZ;
	}

	[Fact]
	public void BallHitsNetPostAndBar()
	{
		Assert.InRange(Tiro3D(new Vector3(0, 30, 220)), 700, 741);
		Assert.True(GlobalData.penaltyGoal);
		Assert.InRange(Tiro3D(new Vector3(120, 0, 200)), 680, 693);	// the right post
		Assert.True(GlobalData.penaltyOut && !GlobalData.penaltyGoal);
		Assert.InRange(Tiro3D(new Vector3(0, 100, 200)), 680, 693);	// the bar
		Assert.True(GlobalData.penaltyOut && !GlobalData.penaltyGoal);
	}

	// GateKeeperAI reads the shot's line: left, right, or stays for a high central shot.
	[Fact]
	public void KeeperDivesWhereTheShotGoes()
	{
		foreach (var (x, dir) in new[] { (-70f, -1), (70f, 1), (0f, 0) })
		{
			Penalti(new Vector3(x, x == 0 ? 60 : 0, 200), false);
			Frames(20);
			float kx = GameObject.Find("gk").transform.position.x;
			if (dir == 0) Assert.InRange(kx, -5, 5); else Assert.True(kx * dir > 20, "keeper at " + kx);
		}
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
