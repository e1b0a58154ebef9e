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

		[Scene("match_competition_end")]
		public static void MatchCompetitionEnd()
		{
			Scenes.Screen<MatchCompetitionEnd>(new GameObject("MatchCompetitionEnd"));
		}
	}
}
