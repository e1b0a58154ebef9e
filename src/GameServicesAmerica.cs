/*
 * Holds fifteen per-level achievement id strings and one leaderboard id as public static fields.
 * It also exposes idsForLevel, a dictionary from level numbers 1 to 15 to the matching achievement
 * id, built the first time it is read.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameServicesAmerica : GameServices
{

	public static string LOGRO_LEVEL1 = "YOUR_ACHIEVEMENT_ID_LEVEL1";
	public static string LOGRO_LEVEL2 = "YOUR_ACHIEVEMENT_ID_LEVEL2";
	public static string LOGRO_LEVEL3 = "YOUR_ACHIEVEMENT_ID_LEVEL3";
	public static string LOGRO_LEVEL4 = "YOUR_ACHIEVEMENT_ID_LEVEL4";
	public static string LOGRO_LEVEL5 = "YOUR_ACHIEVEMENT_ID_LEVEL5";
	public static string LOGRO_LEVEL6 = "YOUR_ACHIEVEMENT_ID_LEVEL6";
	public static string LOGRO_LEVEL7 = "YOUR_ACHIEVEMENT_ID_LEVEL7";
	public static string LOGRO_LEVEL8 = "YOUR_ACHIEVEMENT_ID_LEVEL8";
	public static string LOGRO_LEVEL9 = "YOUR_ACHIEVEMENT_ID_LEVEL9";
	public static string LOGRO_LEVEL10 = "YOUR_ACHIEVEMENT_ID_LEVEL10";
	public static string LOGRO_LEVEL11 = "YOUR_ACHIEVEMENT_ID_LEVEL11";
	public static string LOGRO_LEVEL12 = "YOUR_ACHIEVEMENT_ID_LEVEL12";
	public static string LOGRO_LEVEL13 = "YOUR_ACHIEVEMENT_ID_LEVEL13";
	public static string LOGRO_LEVEL14 = "YOUR_ACHIEVEMENT_ID_LEVEL14";
	public static string LOGRO_LEVEL15 = "YOUR_ACHIEVEMENT_ID_LEVEL15";

	public static string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// Backing field for idsForLevel; any non-null value assigned here is returned as is instead of
	/// the built map.
	/// </summary>
	public static Dictionary<int,string> _idsForLevel;
	public static Dictionary<int,string> idsForLevel{
		get{
			// The map is built only once, so later changes to the LOGRO_LEVEL fields are not
			// reflected, because each string was copied in at build time. Looking up a level
			// outside 1 to 15 with the indexer throws KeyNotFoundException.
			if (_idsForLevel == null) {
				_idsForLevel = new Dictionary<int,string> ();
				_idsForLevel.Add (1, LOGRO_LEVEL1);
				_idsForLevel.Add (2, LOGRO_LEVEL2);
				_idsForLevel.Add (3, LOGRO_LEVEL3);
				_idsForLevel.Add (4, LOGRO_LEVEL4);
				_idsForLevel.Add (5, LOGRO_LEVEL5);
				_idsForLevel.Add (6, LOGRO_LEVEL6);
				_idsForLevel.Add (7, LOGRO_LEVEL7);
				_idsForLevel.Add (8, LOGRO_LEVEL8);
				_idsForLevel.Add (9, LOGRO_LEVEL9);
				_idsForLevel.Add (10, LOGRO_LEVEL10);
				_idsForLevel.Add (11, LOGRO_LEVEL11);
				_idsForLevel.Add (12, LOGRO_LEVEL12);
				_idsForLevel.Add (13, LOGRO_LEVEL13);
				_idsForLevel.Add (14, LOGRO_LEVEL14);
				_idsForLevel.Add (15, LOGRO_LEVEL15);

			}
			return _idsForLevel;

		}
	}
}
