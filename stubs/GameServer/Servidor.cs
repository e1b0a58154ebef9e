// Stand-in for the game's web server: set.php and evento.php over HTTP on 127.0.0.1, state kept in memory.
// The URL is env GAME_SERVER_URL (default http://127.0.0.1:8089/). Start: dotnet GameServer.dll, or Servidor.Iniciar() in-process.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public static class Servidor
{
	public class Usuario { public string na = ""; public int partidos, puntos; public List<Dictionary<string, object>> unpaid = new(); }

	public class Participante { public string uid; public int lado, score, lev; }

	public class Evento { public int id, equipo1, equipo2, win1, win2; public long inicio, fin; public Dictionary<string, Participante> part = new(); }

	public const long Duracion = 3 * 24 * 3600;

	public static Dictionary<string, Usuario> usuarios = new();

	public static Dictionary<int, Evento> eventos = new();

	public static Evento actual;

	private static HttpListener listener;

	private static bool registro;

	static void Main()
	{
		if (!Iniciar()) { Console.WriteLine("GameServer: cannot listen on " + Url()); return; }
		Console.WriteLine("GameServer listening on " + Url());
		registro = true;
		Thread.Sleep(Timeout.Infinite);
	}

	public static string Url()
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url)) url = "http://127.0.0.1:8089/";
		return url.EndsWith("/") ? url : url + "/";
	}

	// Listens in the background on a loopback URL; false when the port is taken (another server already answers there).
	public static bool Iniciar()
	{
		if (listener != null) return true;
		if (!new Uri(Url()).IsLoopback) return false;
		HttpListener l = new HttpListener();
		l.Prefixes.Add(Url());
		try { l.Start(); } catch (Exception) { return false; }
		listener = l;
		new Thread(() => { while (true) Atender(l.GetContext()); }) { IsBackground = true }.Start();
		return true;
	}

	private static void Atender(HttpListenerContext ctx)
	{
		NameValueCollection f = HttpUtility.ParseQueryString(ctx.Request.Url.Query);
		using (StreamReader r = new StreamReader(ctx.Request.InputStream)) f.Add(HttpUtility.ParseQueryString(r.ReadToEnd()));
		string pagina = ctx.Request.Url.AbsolutePath, respuesta;
		lock (usuarios)
		{
			if (pagina.EndsWith("/set.php")) respuesta = Set(f);
			else if (pagina.EndsWith("/evento.php")) respuesta = EventoPhp(f);
			else respuesta = null;
		}
		if (registro) Console.WriteLine(pagina + " " + f + " -> " + respuesta);
		ctx.Response.StatusCode = respuesta == null ? 404 : 200;
		byte[] b = Encoding.UTF8.GetBytes(respuesta ?? "not found");
		ctx.Response.OutputStream.Write(b, 0, b.Length);
		ctx.Response.Close();
	}

	private static int Int(NameValueCollection f, string k) { int v; int.TryParse(f[k], out v); return v; }

	private static Usuario U(string uid)
	{
		uid ??= "";
		if (!usuarios.TryGetValue(uid, out Usuario u)) usuarios[uid] = u = new Usuario();
		return u;
	}

	// Match points by difficulty d (1-3): win 3/4/6, draw 1/2/3, one more when the goal difference reaches 1/2/3.
	public static int Puntos(int d, int w, int dg)
	{
		int i = Math.Clamp(d, 1, 3) - 1;
		int p = w == 1 ? new[] { 3, 4, 6 }[i] : w == 0 ? new[] { 1, 2, 3 }[i] : 0;
		return p + (dg >= i + 1 ? 1 : 0);
	}

	private static string Set(NameValueCollection f)
	{
		Usuario u = U(f["uid"]);
		if (f["acc"] == "change_name") { u.na = f["na"] ?? ""; return "OK"; }
		if (f["acc"] != "score") return null;
		u.partidos++;
		u.puntos += Puntos(Int(f, "d"), Int(f, "w"), Int(f, "dg"));
		return JsonSerializer.Serialize(new { var1 = u.partidos, var2 = u.puntos });
	}

	private static string EventoPhp(NameValueCollection f)
	{
		Actualizar();
		string uid = f["uid"] ?? "";
		Usuario u = U(uid);
		switch (f["acc"])
		{
			case "send":
				if (Int(f, "eid") != actual.id) break;
				if (!actual.part.TryGetValue(uid, out Participante p)) actual.part[uid] = p = new Participante { uid = uid };
				int tid = Int(f, "tid");
				if (p.lado == 0) p.lado = tid == actual.equipo1 ? 1 : tid == actual.equipo2 ? 2 : 0;
				p.score += Puntos(Int(f, "d"), Int(f, "w"), Int(f, "dg"));
				p.lev = Int(f, "lev");
				if (Int(f, "w") == 1 && p.lado == 1) actual.win1++;
				if (Int(f, "w") == 1 && p.lado == 2) actual.win2++;
				break;
			case "rank":
				if (!eventos.TryGetValue(Int(f, "eid"), out Evento e)) e = actual;
				List<Participante> orden = Ranking(e);
				int n = Math.Max(1, Int(f, "n")), pag = Int(f, "p");
				int mia = orden.FindIndex(x => x.uid == uid);
				return JsonSerializer.Serialize(new
				{
					pos = mia + 1,
					score = mia < 0 ? 0 : orden[mia].score,
					rank = orden.Skip(pag * n).Take(n).Select((x, i) => new { pos = pag * n + i + 1, na = U(x.uid).na, lev = x.lev, score = x.score })
				});
			case "paid":
				HashSet<string> ids = new HashSet<string>((f["eids"] ?? "").Split(','));
				u.unpaid.RemoveAll(x => ids.Contains(x["eid"].ToString()));
				break;
		}
		return EventoDe(uid);
	}

	private static List<Participante> Ranking(Evento e)
	{
		return e.part.Values.OrderByDescending(x => x.score).ThenBy(x => x.uid, StringComparer.Ordinal).ToList();
	}

	// Events follow one another: when one ends, its players get their rank as a pending prize and the next begins.
	private static void Actualizar()
	{
		long ahora = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		if (actual == null) Nuevo(1, ahora);
		while (ahora >= actual.fin)
		{
			List<Participante> orden = Ranking(actual);
			int ganador = actual.win1 > actual.win2 ? 1 : actual.win2 > actual.win1 ? 2 : 0;
			for (int i = 0; i < orden.Count; i++)
				U(orden[i].uid).unpaid.Add(new Dictionary<string, object> { ["eid"] = actual.id, ["fecha_fin"] = actual.fin, ["ganador"] = orden[i].lado == ganador ? 1 : 0, ["rank"] = i + 1 });
			Nuevo(actual.id + 1, actual.fin);
		}
	}

	private static void Nuevo(int id, long inicio)
	{
		actual = new Evento { id = id, equipo1 = 2 * ((id - 1) % 3) + 1, equipo2 = 2 * ((id - 1) % 3) + 2, inicio = inicio, fin = inicio + Duracion };
		eventos[id] = actual;
	}

	private static string EventoDe(string uid)
	{
		actual.part.TryGetValue(uid, out Participante p);
		int pos = p == null ? 0 : Ranking(actual).IndexOf(p) + 1;
		return JsonSerializer.Serialize(new
		{
			id = actual.id, name = "evento_" + actual.id, desc = "evento_desc", equipo1 = actual.equipo1, equipo2 = actual.equipo2,
			myteam = p?.lado ?? 0, win1 = actual.win1, win2 = actual.win2, pos, score = p?.score ?? 0,
			fecha_inicio = actual.inicio, fecha_fin = actual.fin, unpaid = U(uid).unpaid
		});
	}
}
