// Scenes of the data and model jobs: the splash that builds the database, and the end of a competition match.
using UnityEngine;

namespace Host
{
	public static class DataScenes
	{
		[Scene("splash")]
		public static void Splash()
		{
			IapScene.AddGameServicesObject();
			SplashScreen s = new GameObject("SplashScreen").AddComponent<SplashScreen>();
			s.renmetra = new Texture2D(800, 480) { name = "renmetra" };
			s.gui = new GUIStyle();
			new GameObject("GPlayDownloader").AddComponent<GPlayDownloader>().style = new GUIStyle();
		}

		// Opened straight from the host (no match before it), it resumes the last saved competition as its menu would.
		[Scene("match_competition_end")]
		public static void MatchCompetitionEnd()
		{
			if (GlobalData.currentcompetition == null) {
				SqliteDatabase.initializeDB("main");
				if (GlobalData.database == null) { GlobalData.database = new SqliteDatabase(); GlobalData.database.Open("main.bytes"); }
				DataTable t = GlobalData.database.ExecuteQuery("select * from saved_games order by id desc limit 1;");
				if (t.Rows.Count > 0) {
					GlobalData.currentcompetition = SavedCompetition.loadCompetition(t.Rows[0]);
					GlobalData.currentcompetition.loadCompetitions(GlobalData.database);
					GlobalData.state = GameState.COMPETITION;
				}
			}
			Scenes.Screen<MatchCompetitionEnd>(new GameObject("MatchCompetitionEnd"));
		}
	}
}
