// Misiones: siempre hay hasta tres en curso (misiones_actuales), tomadas por orden de la lista. Cumplir una da sus
// estrellas; juntar las estrellas de un rango sube de rango y premia con balones de oro. El progreso va en PlayerPrefs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Missions
{
	/// <summary>
	/// Progress val counts toward quota, and reaching the quota grants stars once. id is the
	/// mission's index in nombres.
	/// </summary>
	public class Mission
	{
		public int id, quota, val, stars;
		public string image, description;
	}

	/// <summary>
	/// stars is how many stars complete this rank, and award is the gold paid when the rank is
	/// completed.
	/// </summary>
	public class Rank
	{
		public int id, stars, award;
		public string name;
	}

	public const int jugar_1partidos = 0, jugar_partido_2 = 1, ganar_partido = 2, friendly_match = 3, marcar_goles_1 = 4, marcar_total_3 = 5,
		recibir_goles_0 = 6, jugar_facil = 7, pases_15 = 8, hacer_faltas_3 = 9, amarilla = 10, create_competition = 11, empezar_carrera = 12,
		lottery_replay = 13, lottery_upgrade = 14, lottery_caracteristica = 15, jugar_minutos_3 = 16, jugar_minutos_5 = 17, ganar_partido_3 = 18,
		marcar_goles_2 = 19, jugar_partido_5 = 20, jugar_medio = 21, chutar_10 = 22, partido_penaltis = 23, win_penalty = 24, lose_penalty = 25,
		recibir_gol_1 = 26, perder_partido_3 = 27, lead_league = 28, marcar_total_6 = 29, pases_30 = 30, roja = 31, recibir_gol_2 = 32,
		carrera_5 = 33, ganar_partido_5 = 34, marcar_goles_3 = 35, chutar_15 = 36, jugar_minutos_15 = 37, jugar_partido_10 = 38, end_match_count = 39,
		jugar_dificil = 40, marcar_total_10 = 41, hacer_faltas_10 = 42, recibir_gol_3 = 43, pases_50 = 44, ganar_liga = 45, ganar_partido_10 = 46,
		marcar_goles_5 = 47, chutar_20 = 48, carrera_10 = 49, marcar_total_25 = 50, ganar_champions = 51;

	/// <summary>
	/// A mission's id is its position in this list, matching the constants above. initMisiones
	/// takes the quota from the text after the last underscore.
	/// </summary>
	private static string[] nombres = ("jugar_1partidos jugar_partido_2 ganar_partido friendly_match marcar_goles_1 marcar_total_3 recibir_goles_0 jugar_facil " +
		"pases_15 hacer_faltas_3 amarilla create_competition empezar_carrera lottery_replay lottery_upgrade lottery_caracteristica jugar_minutos_3 " +
		"jugar_minutos_5 ganar_partido_3 marcar_goles_2 jugar_partido_5 jugar_medio chutar_10 partido_penaltis win_penalty lose_penalty recibir_gol_1 " +
		"perder_partido_3 lead_league marcar_total_6 pases_30 roja recibir_gol_2 carrera_5 ganar_partido_5 marcar_goles_3 chutar_15 jugar_minutos_15 " +
		"jugar_partido_10 end_match_count jugar_dificil marcar_total_10 hacer_faltas_10 recibir_gol_3 pases_50 ganar_liga ganar_partido_10 " +
		"marcar_goles_5 chutar_20 carrera_10 marcar_total_25 ganar_champions").Split(' ');

	// Los de las misiones de umbral (minutos, tiros, pases...) no son cantidades que acumular: su cuota es 1.
	private static string[] umbral = { "jugar_minutos", "chutar", "pases", "carrera" };

	/// <summary>
	/// Kept in ascending order. cleanMissionCompleted finds the current rank by its index here, so
	/// the last rank is never left.
	/// </summary>
	public static Rank[] rangos = {
		new Rank { id = 1, name = "rank_1", stars = 5, award = 50 }, new Rank { id = 2, name = "rank_2", stars = 10, award = 100 },
		new Rank { id = 3, name = "rank_3", stars = 15, award = 200 }, new Rank { id = 4, name = "rank_4", stars = 20, award = 300 },
		new Rank { id = 5, name = "rank_5", stars = 30, award = 500 } };

	public static List<Mission> lista_misiones = new List<Mission>();
	public static Mission[] misiones_actuales = new Mission[3];
	/// <summary>
	/// Slot indices (0 to 2) of finished missions, in the order they finished; these are not
	/// mission ids.
	/// </summary>
	public static List<int> misiones_cumplidas = new List<int>();
	public static Rank actual_rank = rangos[0];
	/// <summary>
	/// actual_stars counts the stars still gathering toward the current rank, after earlier
	/// thresholds were subtracted. gold_award stays 0 unless the latest cleanMissionCompleted
	/// raised the rank.
	/// </summary>
	public static int actual_stars, gold_award;
	/// <summary>
	/// missions_complete is true once all three slots are empty because no unfinished mission is
	/// left. misiones_actualizadas is set on any progress change and is never cleared here.
	/// </summary>
	public static bool missions_complete, misiones_actualizadas;

	/// <summary>
	/// Static field initializers run first, so rangos already exists when initMisiones clamps the
	/// saved rank.
	/// </summary>
	static Missions()
	{
		initMisiones();
	}

	public static void initMisiones()
	{
		lista_misiones = nombres.Select((n, i) => {
			string num = n.Substring(n.LastIndexOf('_') + 1);
			int q;
			// For example, marcar_total_25 gets quota 25 and 3 stars, and hacer_faltas_3 gets
			// quota 3 and 2 stars. pases_15 (a threshold name) and friendly_match (no number) both
			// get quota 1 and 1 star.
			if (umbral.Any(u => n.StartsWith(u)) || !int.TryParse(num, out q)) q = 1;
			return new Mission { id = i, quota = q, stars = q >= 10 ? 3 : q >= 3 ? 2 : 1, description = n, image = "logros/" + n, val = PlayerPrefs.GetInt("mision_" + i, 0) };
		}).ToList();
		actual_stars = PlayerPrefs.GetInt("mision_estrellas", 0);
		actual_rank = rangos[Mathf.Min(PlayerPrefs.GetInt("mision_rango", 0), rangos.Length - 1)];
		misiones_cumplidas = new List<int>();
		for (int i = 0; i < 3; i++) {
			// A slot key holds -2 when never saved, -1 for an empty slot, and otherwise a mission
			// id. A missing key, or a saved mission already finished, takes the next mission,
			// while -1 stays empty.
			int id = PlayerPrefs.GetInt("mision_hueco_" + i, -2);
			Mission m = id < 0 ? null : lista_misiones[id];
			misiones_actuales[i] = id == -2 || (m != null && m.val >= m.quota) ? siguiente() : m;
			PlayerPrefs.SetInt("mision_hueco_" + i, misiones_actuales[i] == null ? -1 : misiones_actuales[i].id);
		}
		missions_complete = misiones_actuales.All(m => m == null);
	}

	private static Mission siguiente()
	{
		// Returns the first unfinished mission in list order that is not already in a slot, or
		// null when none is left.
		return lista_misiones.FirstOrDefault(m => m.val < m.quota && !misiones_actuales.Contains(m));
	}

	public static void addMission(int id, int n)
	{
		addMission(id, n, false);
	}

	// Suma n al progreso de la mision si esta en curso; con fijar, n es la marca de un solo partido y sustituye al progreso.
	public static void addMission(int id, int n, bool fijar)
	{
		for (int i = 0; i < 3; i++) {
			Mission m = misiones_actuales[i];
			// Finished slots still waiting for cleanMissionCompleted are skipped, so they cannot
			// grant stars twice.
			if (m == null || m.id != id || m.val >= m.quota) continue;
			m.val = fijar ? n : m.val + n;
			if (m.val >= m.quota) {
				// Progress is clamped to the quota: with quota 3, progress 2 plus 2 stores 3.
				m.val = m.quota;
				actual_stars += m.stars;
				PlayerPrefs.SetInt("mision_estrellas", actual_stars);
				misiones_cumplidas.Add(i);
				GlobalData.showPopupMission(m);
			}
			PlayerPrefs.SetInt("mision_" + id, m.val);
			PlayerPrefs.Save();
			misiones_actualizadas = true;
		}
	}

	// Pone la siguiente mision en el hueco de la primera cumplida y sube de rango si toca; devuelve el hueco.
	public static int cleanMissionCompleted()
	{
		// Needs at least one queued slot, because indexing an empty misiones_cumplidas throws.
		int i = misiones_cumplidas[0];
		misiones_actuales[i] = null;
		misiones_actuales[i] = siguiente();
		PlayerPrefs.SetInt("mision_hueco_" + i, misiones_actuales[i] == null ? -1 : misiones_actuales[i].id);
		gold_award = 0;
		int r = System.Array.IndexOf(rangos, actual_rank);
		// At most one rank is gained per call. With 6 stars at rank 1 (5 needed), 1 star is kept,
		// gold_award becomes 50 and rank 2 becomes current. At the last rank, stars just keep
		// adding up.
		if (actual_stars >= actual_rank.stars && r < rangos.Length - 1) {
			actual_stars -= actual_rank.stars;
			gold_award = actual_rank.award;
			actual_rank = rangos[r + 1];
			PlayerPrefs.SetInt("mision_rango", r + 1);
			PlayerPrefs.SetInt("mision_estrellas", actual_stars);
		}
		PlayerPrefs.Save();
		missions_complete = misiones_actuales.All(m => m == null);
		return i;
	}

	// Vuelve a empezar la lista (el rango y las estrellas se conservan).
	public static void cleanMissions()
	{
		// In-memory progress is left unchanged. The next initMisiones reads 0 for every mission
		// and, with the slot keys gone, fills all three slots again.
		for (int i = 0; i < nombres.Length; i++) PlayerPrefs.DeleteKey("mision_" + i);
		for (int i = 0; i < 3; i++) { PlayerPrefs.DeleteKey("mision_hueco_" + i); misiones_actuales[i] = null; }
		PlayerPrefs.Save();
	}
}
