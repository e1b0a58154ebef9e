using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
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
	// On hard, the user leaves the stick, only shooting and taking free kicks: the other side wins the ball, attacks and
	// scores, a keeper saves; at full time the stats show both sides' shots, the end records the loss and the standings show it.
	[Fact]
	public void StadiumMatchFromTheCompetitionMenuToTheEnd()
	{
		NuevaPartida();
		GlobalData.TestMode = true;
		GlobalData.currentcompetition.dificulty = 2;	// hard
		string o = Host.Runner.Run("competition_menu", "click Next; load sma_dayStadiumLevel; frames 40; " + Tiro
			+ string.Concat(Enumerable.Repeat("wait 5; " + Tiro + "swipe 640 600 640 300; dump; click boto_next; ", 30)) + "load competition_menu; wait 8; click STANDINGS; frames 10; dump");
		GlobalData.TestMode = false;
		GlobalData.Difficult = "EASY";
		Team local = GlobalData.team1, visitante = GlobalData.team2;
		int fin = o.IndexOf("scene: match_competition_end");
		Assert.True(fin > o.IndexOf("scene: sma_dayStadiumLevel"), o);
		Assert.DoesNotContain("exception", o);
		Assert.True(GlobalData.goals_2 > GlobalData.goals_1, GlobalData.goals_1 + "-" + GlobalData.goals_2);
		Assert.True(local.totalShots > 0 && visitante.totalShots > 0);
		Assert.True(local.gateShots + visitante.gateShots > local.goals + visitante.goals);	// saved
		Assert.Contains("\"" + local.gateShots + "/" + local.totalShots + "\"", o.Substring(0, fin));
		Assert.Contains("\"" + visitante.gateShots + "/" + visitante.totalShots + "\"", o.Substring(0, fin));
		string y = Regex.Matches(o.Substring(fin), "label \\[\\d+,(\\d+),\\d+,\\d+\\] \"" + local.name + "\"").Last().Groups[1].Value;	// its row in the table
		string fila = string.Join(" ", Regex.Matches(o.Substring(fin), "label \\[\\d+," + y + ",\\d+,\\d+\\] \"([^\"]*)\"").Select(m => m.Groups[1].Value));
		Assert.EndsWith(local.name + " 0 1 0 0 1 " + GlobalData.goals_1 + " " + GlobalData.goals_2, fila);	// PTS GP W D L GF GA
	}

	// The user runs toward his own goal, with the ball or after its holder, in a 3-minute match: now and then the other
	// side's player takes it from behind, a foul and the user's free kick (swiped); a player's second foul is a yellow card.
	// The pause screen's stats show them. A side whose 9 is sent off (here a career level's red-carded player) kicks off
	// with a player still on the pitch: the stick drives him, named at the foot of the screen.
	[Fact]
	public void FoulFromBehindGivesAFreeKickAndTheSecondAYellowCard()
	{
		NuevaPartida();
		GlobalData.currentcompetition.match_time = 0;
		string vuelta = "swipe 230 490 80 490; swipe 230 490 80 490; frames 5; dump; swipe 640 600 640 300; frames 5; click boto_next; ";	// stick left, the free kick
		string o = Host.Runner.Run("competition_menu", "click Next; load sma_dayStadiumLevel; frames 40; " + string.Concat(Enumerable.Repeat(vuelta, 200)) + "key Escape; frames 5; dump");
		Assert.Contains("flecha4", o);	// the free kick's swipe hint
		Assert.True(GlobalData.team2.faults > 0);
		Assert.Equal(1, GlobalData.team1.yellowCards + GlobalData.team2.yellowCards);
		Team tarjeta = GlobalData.team1.yellowCards > 0 ? GlobalData.team1 : GlobalData.team2;
		Assert.True(tarjeta.faults >= 2, "faults " + tarjeta.faults);
		string stats = o.Substring(o.LastIndexOf("\"Faults\""));	// its column: faults, then yellow cards
		Assert.Matches("\\[(\\d+),\\d+,\\d+,\\d+\\] \"" + tarjeta.faults + "\"\n[^\n]*\\[\\1,\\d+,\\d+,\\d+\\] \"1\"", stats);

		NuevaPartida();
		GlobalData.state = GameState.CAREER;
		CareerConfig.part = 1;
		CareerConfig.minutePart = 0;
		CareerConfig.eventType = 0;	// the user's kick-off
		CareerConfig.redcarded_players = new[] { 9 };
		o = Host.Runner.Run("dayStadiumLevel", "frames 40; dump");
		CareerConfig.redcarded_players = new int[0];
		CareerConfig.part = 2;
		CareerConfig.minutePart = 45;
		CareerConfig.eventType = 1;
		GlobalData.state = GameState.COMPETITION;
		Assert.Contains("\"" + GlobalData.team1.players[8].name + "\"", o);
		Assert.DoesNotContain("\"" + GlobalData.team1.players[9].name + "\"", o);
	}

	// With the defence power-up on, the user's keeper diving in play lights its fire, and standing again puts it out. The
	// match stand-in's keeper never dives: once the match has started, the library's frame (play, the keeper's action) is set here.
	[Fact]
	public void KeeperDivingWithTheDefencePowerUpLightsItsFire()
	{
		NuevaPartida();
		Host.Runner.Run("competition_menu", "click Next; set GlobalData.defensa_activat 1; load sma_dayStadiumLevel; frames 40");	// the preview screen's power-up
		GameObject.Find("Globals").GetComponent<Globals>().enabled = false;
		ParticleSystem fuego = GameObject.Find("gk(Clone)/Fire_particles").GetComponent<ParticleSystem>();
		Globals.game_state = Globals.GAME_PLAYING;
		Globals.player_keeper_action = 5;	// dives right
		Frames(1);
		bool encendido = fuego.isPlaying;
		Globals.player_keeper_action = 0;
		Frames(1);
		GlobalData.defensa_activat = 0;
		Assert.True(encendido);
		Assert.False(fuego.isPlaying);
	}

	// A career match that starts with the user's free kick, 500 ahead and 80 aside: the swipe ends on the top corner
	// (a goal there, out of the keeper's reach) or wide of the post, on the stand (no goal, the ball reaches the line wide).
	[Fact]
	public void FreeKickGoesWhereItIsSwiped()
	{
		foreach (var (x, goles) in new[] { (-62f, 1), (240f, 0) })
		{
			NuevaPartida();
			GlobalData.state = GameState.CAREER;
			CareerConfig.part = 2;	// second half from minute 45: the user attacks the goal at -z
			CareerConfig.minutePart = 45;
			CareerConfig.eventType = 1;
			CareerConfig.teamDidEvent = 0;
			CareerConfig.xPosStrikerCoordinates = 500;
			CareerConfig.zPosStrikerCoordinates = 80;
			string o = Host.Runner.Run("dayStadiumLevel", "frames 10; dump");
			Vector3 fin = GameObject.Find("FreeKickCamera").camera.WorldToScreenPoint(new Vector3(x, 50, -690));
			EngineHost.Swipe(640, 600, fin.x, Screen.height - fin.y);
			Transform b = GameObject.Find("CompleteBall").transform;
			Vector3 cruce = b.position;	// where it comes nearest the goal line
			for (int i = 0; i < 60; i++) { EngineHost.Frame(); if (b.position.z < cruce.z) cruce = b.position; }
			GlobalData.state = GameState.COMPETITION;
			Assert.Contains("flecha4", o);	// the swipe hint over the ball
			Assert.Equal(goles, GlobalData.goals_1 - CareerConfig.goals_offset_1);
			if (goles == 1) Assert.True(cruce.x < -50 && cruce.x > -74 && cruce.y > 35 && cruce.y < 56, "in at " + cruce);
			else Assert.True(cruce.x > 150 && cruce.x < 300 && cruce.y > 10, "out at " + cruce);
		}
	}

	// A scene with no goal, before any net was found (as when the game starts): the nets' system still polls the touches.
	[Fact]
	public void NetSystemRunsWhereNoNetIsFound()
	{
		foreach (string m in new[] { "porteria0", "porteria1" })
			typeof(NetSystem).GetField(m, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		Assert.DoesNotContain("exception", Host.Runner.Run("NetSystem", "frames 3"));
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
