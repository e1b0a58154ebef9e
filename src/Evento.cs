using System.Collections.Generic;
using UnityEngine;

// The current event as the server sends it (evento.php): two sides, the player's side, rank and score, and
// the prizes of finished events not yet paid. Times are unix seconds.
public class Evento
{
	public int id;

	public string name;

	public string desc;

	public int equipo1;

	public int equipo2;

	public int myteam;

	public int win1;

	public int win2;

	public int pos;

	public int score;

	public long fecha_inicio;

	public long fecha_fin;

	public List<PendingEvent> unpaid = new List<PendingEvent>();

	// Golden balls by final rank (1-5, 6-25, 26-100, 101-300, 301-1000, 1001-5000, 5001-20000), doubled on the winning side.
	private static int[] hasta = new int[] { 5, 25, 100, 300, 1000, 5000, 20000 };

	private static int[] premios = new int[] { 1000, 500, 250, 150, 100, 50, 25 };

	public static int premio(PendingEvent p)
	{
		for (int i = 0; i < hasta.Length; i++)
		{
			if (p.rank >= 1 && p.rank <= hasta[i]) return premios[i] * (p.ganador == 1 ? 2 : 1);
		}
		return 0;
	}

	// Pays the prizes of the finished events, tells the server they are paid and saves the event.
	public virtual void cobrarEventosPasados()
	{
		int total = 0;
		string pagados = string.Empty;
		for (int i = unpaid.Count - 1; i >= 0; i--)
		{
			if (Utils.formatTime(unpaid[i].fecha_fin) < Utils.getNow())
			{
				total += premio(unpaid[i]);
				pagados += (pagados == string.Empty ? "" : ",") + unpaid[i].eid;
				unpaid.RemoveAt(i);
			}
		}
		if (pagados == string.Empty) return;
		DefaultGUI gui = (DefaultGUI)Object.FindObjectOfType(typeof(DefaultGUI));
		if (gui != null) gui.PayGoldenFromEvents(total);
		else GlobalData.addGoldenBalls(total);
		God.gameStates.SaveState("eventoActual", this);
		Dictionary<string, string> fields = new Dictionary<string, string>();
		fields.Add("acc", "paid");
		fields.Add("eids", pagados);
		God.connection.postUrl(Connection.americaUrl + "evento.php", fields, null);
	}
}

public class PendingEvent
{
	public int eid;

	public long fecha_fin;

	public int ganador;

	public int rank;
}
