/*
 * Tests that drive screens talking to a local game server (Servidor), checking both what the game
 * stores and what the server records. xUnit builds a new instance for every test, so the
 * constructor gives each test its own data folder and a signed-out player with an empty profile.
 * Server replies arrive asynchronously, so Esperar keeps pumping engine frames until a condition
 * holds. Post stands in for another player's device posting form data to the same server.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServicesTests
{
	public ServicesTests()
	{
		// A new folder on each run keeps prefs and saved states from one test out of the next.
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "svc-" + Guid.NewGuid().ToString("N")));
		Servidor.Iniciar();
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut();	// a new player, on a device where no one has signed in yet
		// Clearing both fields drops any name or id an earlier test left on the shared profile.
		God.Perfil.GoogleID = God.Perfil.Name = string.Empty;
	}

	static string Run(string scene, string script) => Host.Runner.Run(scene, script);

	// Replies come back asynchronously: frames keep running (in real time) until the condition holds.
	static void Esperar(Func<bool> cond)
	{
		// Up to 200 frames with a 10 ms sleep each, so at least about two seconds of real time. If
		// the condition is still false after that, the assertion fails.
		for (int i = 0; i < 200 && !cond(); i++) { EngineHost.Frame(); Thread.Sleep(10); }
		Assert.True(cond());
	}

	// Another player's device posting to the server.
	static string Post(string pagina, string cuerpo)
	{
		using HttpClient c = new HttpClient();
		// This blocks on .Result for the whole exchange, and the body is sent as a urlencoded
		// form.
		return c.PostAsync(Connection.americaUrl + pagina, new StringContent(cuerpo, Encoding.UTF8, "application/x-www-form-urlencoded")).Result.Content.ReadAsStringAsync().Result;
	}

	static string Texto(string nombre) => GameObject.Find(nombre).GetComponent<Text>().text;

	/// <summary>
	/// Returns null while the server has no user with the profile's uid. The dictionary is read
	/// under a lock on Servidor.usuarios, the same object the event test locks to change the
	/// server.
	/// </summary>
	static string NombreEnServidor() { lock (Servidor.usuarios) return Servidor.usuarios.TryGetValue(God.Perfil.uid, out Servidor.Usuario u) ? u.na : null; }

	[Fact]
	public void CareerOptionsAlertsOnEmptyNamesThenSavesThemAndTellsTheServer()
	{
		// With both fields empty, next only raises the alert, and CareerNamesSaved stays 0.
		string o = Run("career_options", "frames 40; click boto_next; frames 5; dump");
		Assert.Contains(LocaleManager.getLiteral("You must enter your name and team name"), o);
		Assert.Equal(0, PlayerPrefs.GetInt("CareerNamesSaved", 0));

		Run("career_options", "frames 40");
		// The two fields are found by their drawn labels, and their centres are clicked before
		// typing into each one.
		GUIDraw campo = EngineHost.Draws.Last(d => d.Text == LocaleManager.getLiteral("Player name"));
		GUIDraw equipo = EngineHost.Draws.Last(d => d.Text == LocaleManager.getLiteral("Team name"));
		// Ticks modulo 1000 gives a name that changes between runs, for example "Pep417".
		string nombre = "Pep" + DateTime.Now.Ticks % 1000;
		Run("career_options", $"frames 40; click {equipo.Rect.center.x} {equipo.Rect.center.y}; type Sants; click {campo.Rect.center.x} {campo.Rect.center.y}; type {nombre}; click boto_next; frames 40");
		Assert.Equal(1, PlayerPrefs.GetInt("CareerNamesSaved", 0));
		Assert.Equal(nombre, PlayerPrefs.GetString("CareerPlayerName", ""));
		// Only the end is checked, so text stored before the typed "Sants" does not fail the test.
		Assert.EndsWith("Sants", PlayerPrefs.GetString("CareerTeamName", ""));
		Assert.Equal(nombre, God.Perfil.Name);
		Esperar(() => NombreEnServidor() == God.Perfil.Name);
	}

	[Fact]
	public void EventosShowsTheLiveEventASideIsPickedAndTheRankingListsTheServer()
	{
		Newtonsoft.Json.Linq.JObject ev = Newtonsoft.Json.Linq.JObject.Parse(Post("evento.php", "acc=get&uid=rival"));
		int eid = (int)ev["id"];
		Post("set.php", "acc=change_name&na=Rival&uid=rival");
		// The rival sends a result for the event's second side. The ranking later shows it as
		// "Rival" with 7 points.
		Post("evento.php", $"acc=send&d=3&w=1&dg=3&eid={eid}&tid={ev["equipo2"]}&lev=1&uid=rival");

		// The event is loaded after the rival's post, so the game sees that result.
		God.evento = God.cargarEvento();
		Run("eventos", "frames 10; click Equipo1; frames 5; click Ranking");
		EventosView v = (EventosView)UnityEngine.Object.FindObjectOfType(typeof(EventosView));
		Assert.Equal(eid, God.evento.id);
		Assert.Equal(LocaleManager.getLiteral("evento_" + eid), v.titulo.text);
		Assert.Equal("1", v.win2.text);
		Assert.Equal(1, God.evento.myteam);
		Assert.True(v.panelRanking.activeSelf);
		Esperar(() => UnityEngine.Object.FindObjectsOfType(typeof(BoxEventRank)).Length > 0);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(BoxEventRank)).Cast<BoxEventRank>(), b => b.nombre.text == "Rival" && b.puntos.text == "7");
	}

	// A side, Next signs in (the names are asked the first time), Next plays the event match; the server ranks the
	// result the game sent, and when the event ends its prize is paid.
	[Fact]
	public void EventMatchFromTheEventsScreenIsRankedAndItsPrizeIsPaidWhenTheEventEnds()
	{
		Pantalla.SinMisionesPendientes();
		God.evento = God.cargarEvento();	// as at launch
		Evento ev = God.evento;
		string o = Run("eventos", "frames 10; click Equipo1; frames 5; click boto_next; frames 60; click Player name; click Team name; type Sants; click Player name; type Pep; click boto_next; frames 60; "
			+ "click boto_next; frames 30; load dayStadiumLevel; " + string.Concat(Enumerable.Repeat("wait 8; swipe 640 600 640 300; click boto_next; ", 100)));	// free kicks taken, screens passed
		// The names screen must come before the match preview, because this is the player's first
		// sign-in.
		Assert.True(o.IndexOf("scene: career_options") < o.IndexOf("scene: match_preview"), o);
		Assert.Contains("scene: summary_match", o);
		Esperar(() => God.evento != ev);	// the server's reply to the result replaces the event
		Run("eventos", "frames 10; click Ranking");
		Esperar(() => UnityEngine.Object.FindObjectsOfType(typeof(BoxEventRank)).Cast<BoxEventRank>().Any(b => b.nombre.text == "Pep" && b.puntos.text == God.evento.score.ToString()));

		// Setting the end one second in the past ends the event. Reloading it then lists the
		// unpaid prize.
		lock (Servidor.usuarios) Servidor.actual.fin = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1;
		int antes = GlobalData.golden_balls;
		God.evento = God.cargarEvento();
		Run("eventos", "frames 10");
		// Single requires exactly one unpaid entry for this event.
		PendingEvent p = God.evento.unpaid.Single(x => x.eid == ev.id);
		Assert.True(GameObject.Find("panelInfo").activeSelf);
		Run("eventos", "frames 10; click CobrarPremio; frames 100");
		Assert.Equal(antes + Evento.premio(p), GlobalData.golden_balls);
		Assert.Empty(God.evento.unpaid);
	}

	[Fact]
	public void UpgradeHabilitiesBuysASkillLevelForGoldenBallsAndKeepsTheBoost()
	{
		Pantalla.SinMisionesPendientes();
		// This brings the balance to exactly 5000, whatever earlier tests left.
		GlobalData.addGoldenBalls(5000 - GlobalData.golden_balls);
		float antes = God.userBoost.Speed;
		// The price is taken from the level before the purchase.
		int precio = Coins.getUpgradePrice(antes);
		Run("UpgradeHabilities", "frames 10; click Pay1; frames 5; click " + LocaleManager.getLiteral("purchase") + "; frames 10");
		Assert.Equal(5000 - precio, GlobalData.golden_balls);
		// One level adds 0.1. The comparison uses 4 decimals because the value is a float.
		Assert.Equal(antes + 0.1f, God.userBoost.Speed, 4);
		Assert.Equal(God.userBoost.Speed, God.gameStates.LoadState<UserBoost>("userBoost").Speed);
		// After the purchase, the label shows the price of the next level.
		Assert.Equal(Utils.formatNumber(Coins.getUpgradePrice(God.userBoost.Speed)), Texto("price"));
	}

	[Fact]
	public void SkillPricesRiseWithLevelAndTenLevelsMaxASkill()
	{
		UserBoost b = new UserBoost();
		int previo = 0;
		// Across ten upgrades from a new boost, each price must be strictly higher than the one
		// before.
		for (int i = 0; i < 10; i++) {
			int precio = Coins.getUpgradePrice(b.Strength);
			Assert.True(precio > previo);
			previo = precio;
			b.upgradeStrength();
		}
		Assert.Equal(250, Coins.getUpgradePrice(0));
		Assert.True(b.Strength >= 1f);
		// An eleventh upgrade leaves Strength capped at 1.
		b.upgradeStrength();
		Assert.Equal(1f, b.Strength);
	}
}
