/*
 * Drives the event screen. CustomStart reads the shared event in God.evento, fills in team names,
 * crests, win counts, the ranking, the player's own record and the countdown, and chooses which of
 * the four panels (team choice, event, ranking, info) is shown. The OnButton panel methods each
 * show one panel and hide the others. goBack and the footer buttons in CustomPostGUI move between
 * those panels, start the Google games sign-in, or send the player to a match through goToMatch.
 * CustomUpdate refreshes the countdown about once a second from the end time that CustomStart
 * stores. OnButtonCobrar shows prize panels for unpaid finished events, and OnButtonCobrarPremio
 * claims them.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class EventosView : DefaultGUI
{
	/// <summary>
	/// End time of the running event, used by CustomUpdate to refresh the countdown; it stays 0
	/// when CustomStart returns early, so no countdown refresh happens then.
	/// </summary>
	private long fechaFinToUpdate;

	/// <summary>
	/// Level time of the last refresh in CustomUpdate, which limits that work to about once per
	/// second.
	/// </summary>
	private float timeCountSeconds;

	public Text escNombre1;

	public Text escNombre2;

	public Image escEscudo1;

	public Image escEscudo2;

	/// <summary>
	/// Loaded in CustomStart from the event's equipo1 and equipo2; goToMatch reads both, so it
	/// relies on CustomStart having reached that step.
	/// </summary>
	private Team team1;

	private Team team2;

	public Text titulo;

	public Text descripcion;

	public Text nombre1;

	public Text nombre2;

	public Text win1;

	public Text win2;

	public Text timeTitle;

	public Text contador;

	public Text raningPos;

	public Text score;

	public Text myWins;

	public Text myLoses;

	public Image percent;

	public Image escudo1;

	public Image escudo2;

	public Image selected1;

	public Image selected2;

	public Button botRanking;

	public Button botCobrar;

	public GameObject cajaEventoActivo;

	public GameObject panelEscoger;

	public GameObject panelEvent;

	public GameObject panelRanking;

	public GameObject panelInfo;

	/// <summary>
	/// Prize panels picked by rank band in OnButtonCobrar, from index 0 for ranks 1–5 to index 6
	/// for ranks 5001–20000, so seven entries are needed.
	/// </summary>
	public GameObject[] infoPanels;

	public Button botCobrarPermio;

	public override void CustomStart()
	{
		has_bg = false;
		hasFooter = true;
		hasTitle = true;
		has_corners = false;
		title = LocaleManager.getLiteral("eventos");
		// A missing event or an id of 0 means no event is running: the active-event box and
		// ranking are hidden, and claiming is enabled only if unpaid prizes exist.
		if (RuntimeServices.EqualityOperator(God.evento, null) || God.evento.id == 0)
		{
			cajaEventoActivo.SetActive(false);
			botRanking.gameObject.SetActive(false);
			if (RuntimeServices.EqualityOperator(God.evento, null) || RuntimeServices.EqualityOperator(God.evento.unpaid, null) || God.evento.unpaid.Count <= 0)
			{
				botCobrar.interactable = false;
			}
			else
			{
				botCobrar.interactable = true;
			}
			if (RuntimeServices.EqualityOperator(God.evento, null))
			{
				timeTitle.text = LocaleManager.getLiteral("_evento_finalizado");
				contador.text = string.Empty;
				descripcion.text = string.Empty;
			}
			else if (Utils.formatTime(God.evento.fecha_inicio) > Utils.getNow())
			{
				timeTitle.text = LocaleManager.getLiteral("_proximo_evento");
				contador.text = Utils.formatLongTime((int)God.evento.fecha_inicio);
			}
			return;
		}
		Texture2D texture2D = null;
		Sprite image = null;
		team1 = Team.loadTeam(DefaultGUI.database, God.evento.equipo1);
		team2 = Team.loadTeam(DefaultGUI.database, God.evento.equipo2);
		// myteam 0 means no side has been chosen yet, so the choice panel opens with both names
		// and crests; otherwise the event panel opens directly.
		if (God.evento.myteam == 0)
		{
			OnButtonEscojer();
			escNombre1.text = team1.name;
			escNombre2.text = team2.name;
			texture2D = (Texture2D)Resources.Load(team1.getEscudoURL());
			// Crests become sprites with a bottom-left pivot and 128 pixels per unit; a texture
			// that fails to load would throw when its width is read.
			image = Sprite.Create(texture2D, new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(0f, 0f), 128f);
			escEscudo1.sprite = image;
			texture2D = (Texture2D)Resources.Load(team2.getEscudoURL());
			image = Sprite.Create(texture2D, new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(0f, 0f), 128f);
			escEscudo2.sprite = image;
		}
		else
		{
			OnButtonEvent();
		}
		titulo.text = LocaleManager.getLiteral(God.evento.name);
		descripcion.text = LocaleManager.getLiteral(God.evento.desc);
		nombre1.text = team1.name;
		nombre2.text = team2.name;
		win1.text = Utils.formatNumber(God.evento.win1);
		win2.text = Utils.formatNumber(God.evento.win2);
		texture2D = (Texture2D)Resources.Load(team1.getEscudoURL());
		image = Sprite.Create(texture2D, new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(0f, 0f), 128f);
		escudo1.sprite = image;
		texture2D = (Texture2D)Resources.Load(team2.getEscudoURL());
		image = Sprite.Create(texture2D, new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(0f, 0f), 128f);
		escudo2.sprite = image;
		raningPos.text = Utils.formatNumber(God.evento.pos);
		score.text = Utils.formatNumber(God.evento.score);
		// The player's record is stored per event under keys prefixed with the event id, for
		// example "42-misvictorias".
		int victorias = God.gameStates.LoadState<int>(God.evento.id + "-misvictorias");
		int derrotas = God.gameStates.LoadState<int>(God.evento.id + "-misderrotas");
		myWins.text = LocaleManager.getLiteral("_partidos_ganados") + ": " + Utils.formatNumber(victorias);
		myLoses.text = LocaleManager.getLiteral("_partidos_perdidos") + ": " + Utils.formatNumber(derrotas);
		float fillAmount = 0f;
		// Fill is wins over games played, so 3 wins and 1 loss give 0.75; the guard avoids
		// dividing by zero before any game.
		if (victorias > 0 || derrotas > 0)
		{
			fillAmount = (0f + victorias) / (0f + victorias + derrotas);
		}
		percent.fillAmount = fillAmount;
		contador.text = Utils.formatTimeCounter(Utils.getTiempoRestante((int)God.evento.fecha_fin));
		fechaFinToUpdate = God.evento.fecha_fin;
		// With unpaid prizes, OnButtonCobrar opens the info panel at once and replaces the panel
		// chosen above.
		if (RuntimeServices.EqualityOperator(God.evento.unpaid, null) || God.evento.unpaid.Count <= 0)
		{
			botCobrar.interactable = false;
		}
		else
		{
			botCobrar.interactable = true;
			OnButtonCobrar();
		}
		if (God.evento.myteam == 1)
		{
			selected1.gameObject.SetActive(true);
			selected2.gameObject.SetActive(false);
		}
		else if (God.evento.myteam == 2)
		{
			selected2.gameObject.SetActive(true);
			selected1.gameObject.SetActive(false);
		}
		else
		{
			selected1.gameObject.SetActive(false);
			selected2.gameObject.SetActive(false);
		}
	}

	public override void CustomUpdate()
	{
		// The body runs at most about once per second of level time.
		if (timeCountSeconds + 1f < Time.timeSinceLevelLoad)
		{
			if (fechaFinToUpdate > 0)
			{
				contador.text = Utils.formatTimeCounter(Utils.getTiempoRestante((int)fechaFinToUpdate));
			}
			// After a fresh login the screen is re-entered through career_options with next_jump
			// set to "eventos"; the flag is cleared first so this happens once.
			if (God.hasJustLogedIn)
			{
				God.hasJustLogedIn = false;
				CareerOptions.next_jump = "eventos";
				jumpScene("career_options");
			}
			timeCountSeconds = Time.timeSinceLevelLoad;
		}
	}

	public override void CustomGUI()
	{
	}

	public override void CustomPostGUI()
	{
		// With no playable event and an empty Google id, the next button starts the games sign-in
		// if needed and marks the process as started.
		if (!canPlayEvento() && God.Perfil.GoogleID == string.Empty && !panelInfo.activeSelf && botNext.button())
		{
			if (!GameServicesBase.isLoggedGames())
			{
				GameServicesBase.signInGames();
			}
			God.hasStartedGoogleSignInProcess = true;
		}
		// Playing also needs the choice and info panels to be closed.
		if (canPlayEvento() && !panelEscoger.activeSelf && !panelInfo.activeSelf && botNext.button())
		{
			goToMatch();
		}
		if (botPrev.button())
		{
			goBack();
		}
	}

	public override void goBack()
	{
		// From the event or choice panel, back leaves for the main menu; from ranking or info, it
		// returns to the event panel.
		if (panelEvent.activeSelf || panelEscoger.activeSelf)
		{
			jumpScene("main_menu");
		}
		else
		{
			OnButtonEvent();
		}
	}

	/// <summary>
	/// Playable only when an event exists, the Google id is neither null nor empty, and the end
	/// time is still ahead; each check runs only after the previous one passes, so a null event is
	/// never read.
	/// </summary>
	public virtual bool canPlayEvento()
	{
		bool result = !RuntimeServices.EqualityOperator(God.evento, null);
		if (result)
		{
			result = God.Perfil.GoogleID != null;
		}
		if (result)
		{
			result = God.Perfil.GoogleID != string.Empty;
		}
		if (result)
		{
			result = Utils.formatTime(God.evento.fecha_fin) > Utils.getNow();
		}
		return result;
	}

	public virtual void OnButtonEquipo1()
	{
		// The choice is written to the shared event object, which later decides team order in
		// goToMatch.
		God.evento.myteam = 1;
		selected1.gameObject.SetActive(true);
		OnButtonEvent();
	}

	public virtual void OnButtonEquipo2()
	{
		God.evento.myteam = 2;
		selected2.gameObject.SetActive(true);
		OnButtonEvent();
	}

	public virtual void goToMatch()
	{
		// The chosen team becomes GlobalData.team1; any myteam other than 1 puts team2 first.
		if (God.evento.myteam == 1)
		{
			GlobalData.team1 = team1;
			GlobalData.team2 = team2;
		}
		else
		{
			GlobalData.team1 = team2;
			GlobalData.team2 = team1;
		}
		GlobalData.MATCH_EVENTO = true;
		GlobalData.goals_1_ida = -1;
		GlobalData.goals_2_ida = -1;
		// The player's last tactic comes from PlayerPrefs with "433" as default, and the rival
		// uses its own team tactic; difficulty defaults to 0 and duration to 1.
		string lastTactic = PlayerPrefs.GetString("last_tactic", "433");
		GlobalData.TacticTeam0 = "newTactics/" + lastTactic;
		GlobalData.TacticTeam1 = "newTactics/" + GlobalData.team2.tactic;
		int dificultad = PlayerPrefs.GetInt("DifficultyLevel", 0);
		int duracion = PlayerPrefs.GetInt("Duration", 1);
		GlobalData.setDifficult(dificultad);
		GlobalData.setDuration(duracion);
		GlobalData.state = GameState.PREPARTIDO;
		GlobalData.local_team = 1;
		jumpScene("match_preview");
	}

	public virtual void OnButtonEscojer()
	{
		panelEscoger.SetActive(true);
		panelEvent.SetActive(false);
		panelRanking.SetActive(false);
		panelInfo.SetActive(false);
	}

	public virtual void OnButtonRanking()
	{
		panelEscoger.SetActive(false);
		panelEvent.SetActive(false);
		panelRanking.SetActive(true);
		panelInfo.SetActive(false);
	}

	public virtual void OnButtonEvent()
	{
		panelEscoger.SetActive(false);
		panelEvent.SetActive(true);
		panelRanking.SetActive(false);
		panelInfo.SetActive(false);
	}

	public virtual void OnButtonInfo()
	{
		// Shows every prize panel and hides the claim button; OnButtonCobrar then hides them all
		// and turns on only those that match a rank.
		foreach (GameObject panel in infoPanels)
		{
			panel.SetActive(true);
		}
		botCobrarPermio.gameObject.SetActive(false);
		panelEscoger.SetActive(false);
		panelEvent.SetActive(false);
		panelRanking.SetActive(false);
		panelInfo.SetActive(true);
	}

	public virtual void OnButtonCobrar()
	{
		OnButtonInfo();
		foreach (GameObject panel in infoPanels)
		{
			panel.SetActive(false);
		}
		// Walks unpaid through the UnityScript runtime and coerces each element to PendingEvent.
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(God.evento.unpaid);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is PendingEvent))
			{
				current = RuntimeServices.Coerce(current, typeof(PendingEvent));
			}
			PendingEvent pendingEvent = (PendingEvent)current;
			// Only events whose end time has passed count; rank 30, for example, falls in the
			// 26–100 band and shows infoPanels[2], while ranks outside 1–20000 show no panel.
			if (Utils.formatTime(pendingEvent.fecha_fin) < Utils.getNow())
			{
				// doble is true when ganador is 1 and is only written to the log here.
				bool doble = pendingEvent.ganador == 1;
				UnityRuntimeServices.Update(enumerator, pendingEvent);
				Debug.Log("Paying prize with x2? " + doble.ToString());
				if (pendingEvent.rank >= 1 && pendingEvent.rank <= 5)
				{
					infoPanels[0].SetActive(true);
				}
				else if (pendingEvent.rank >= 6 && pendingEvent.rank <= 25)
				{
					infoPanels[1].SetActive(true);
				}
				else if (pendingEvent.rank >= 26 && pendingEvent.rank <= 100)
				{
					infoPanels[2].SetActive(true);
				}
				else if (pendingEvent.rank >= 101 && pendingEvent.rank <= 300)
				{
					infoPanels[3].SetActive(true);
				}
				else if (pendingEvent.rank >= 301 && pendingEvent.rank <= 1000)
				{
					infoPanels[4].SetActive(true);
				}
				else if (pendingEvent.rank >= 1001 && pendingEvent.rank <= 5000)
				{
					infoPanels[5].SetActive(true);
				}
				else if (pendingEvent.rank >= 5001 && pendingEvent.rank <= 20000)
				{
					infoPanels[6].SetActive(true);
				}
			}
		}
		botCobrarPermio.gameObject.SetActive(true);
	}

	public virtual void OnButtonCobrarPremio()
	{
		// After claiming, the claim buttons are disabled, then the choice or event panel opens
		// depending on whether a team has been picked.
		God.evento.cobrarEventosPasados();
		botCobrar.interactable = false;
		botCobrarPermio.gameObject.SetActive(false);
		if (God.evento.myteam == 0)
		{
			OnButtonEscojer();
		}
		else
		{
			OnButtonEvent();
		}
	}
}
