// Scenes of the menu screens: each screen's GameObject, the panels and the named objects its code finds.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class MenuScenes
	{
		// Opened straight from the host, a screen finds the first scene's services object as the game would.
		internal static T Screen<T>(string name, Transform parent = null) where T : Component
		{
			IapScene.AddGameServicesObject();
			GameObject g = new GameObject(name);
			if (parent != null) g.transform.parent = parent;
			return Scenes.Screen<T>(g);
		}

		static void Confeti(string name)
		{
			GameObject g = new GameObject(name);
			g.AddComponent<ParticleSystem>();
			g.AddComponent<Confeti>();
		}

		[Scene("store")] public static void Store() => Screen<Store>("Store");
		[Scene("career_levels")] public static void CareerLevels() => Screen<CareerLevels>("CareerLevels");
		[Scene("create_competition")] public static void CreateCompetition() => Screen<CreateCompetition>("CreateCompetition");
		[Scene("select_competition")] public static void SelectCompetition() => Screen<SelectCompetition>("SelectCompetition");
		[Scene("extratime_purchase")] public static void ExtratimePurchase() => Screen<ExtratimePurchase>("ExtratimePurchase");

		[Scene("competition_menu")]
		public static void CompetitionMenu()
		{
			CompetitionMenuManager m = Screen<CompetitionMenuManager>("CompetitionMenuManager");
			Transform t = m.transform;
			m.competition_menu = Screen<Market>("competition_menu", t).gameObject;
			m.standings = Screen<GroupBoard>("standings", t).gameObject;	// STANDINGS: the groups
			m.groupboard = Screen<Standings>("groupboard", t).gameObject;	// LEAGUE: the league's table
			m.finals = Screen<FinalsGames>("finals", t).gameObject;
			m.rankings = Screen<Rankings>("rankings", t).gameObject;
			m.calendar = new GameObject("calendar");
			m.calendar.transform.parent = t;
			foreach (GameObject p in new[] { m.competition_menu, m.standings, m.groupboard, m.finals, m.rankings, m.calendar }) p.SetActive(false);
		}

		[Scene("match_options")]
		public static void MatchOptions()
		{
			MatchOptions m = Screen<MatchOptions>("MatchOptions");
			m.scoreTextPanel = new GameObject("scoreTextPanel");
			m.scoreTextHint1 = new GameObject("scoreTextHint1").AddComponent<Text>();
			m.scoreTextHint2 = new GameObject("scoreTextHint2").AddComponent<Text>();
			m.scoreTextHint3 = new GameObject("scoreTextHint3").AddComponent<Text>();
			foreach (Text x in new[] { m.scoreTextHint1, m.scoreTextHint2, m.scoreTextHint3 }) x.transform.parent = m.scoreTextPanel.transform;
		}

		[Scene("DailyRewards")]
		public static void DailyRewards()
		{
			Confeti("Confeti");
			Screen<DailyRewards>("DailyRewards");
		}

		[Scene("Lottery")]
		public static void Lottery()
		{
			Confeti("Confeti");
			Confeti("explosion");
			Screen<Lottery>("Lottery");
		}

		[Scene("Credits")]
		public static void Credits()
		{
			new GameObject("player_normal_mesh").transform.parent = new GameObject("player 1").transform;
			Screen<Credits>("Credits");
		}

		[Scene("Champions")]
		public static void Champions()
		{
			// The state is set here rather than left by earlier screens: with a competition loaded
			// it is WORLDCUP_FINISHED, and with none it is CHAMPIONS.
			GlobalData.state = GlobalData.currentcompetition != null ? GameState.WORLDCUP_FINISHED : GameState.CHAMPIONS;
			Champions c = Screen<Champions>("Champions");
			c.textgen = Tools.Generador();
			c.gameObject.AddComponent<AudioSource>();
			// Eleven bare players are made: index 0 is named gk and the rest player 1 to player
			// 10. Each is tagged Player and has only a MeshRenderer, with no mesh, materials or
			// animation.
			for (int i = 0; i < 11; i++) {
				GameObject p = new GameObject(i == 0 ? "gk" : "player " + i);
				p.tag = "Player";
				p.AddComponent<MeshRenderer>();
			}
		}

		[Scene("ViewMissions")] public static void ViewMissions() => Screen<ViewMissions>("ViewMissions");
		[Scene("ViewLogros")] public static void ViewLogros() => Screen<ViewLogros>("ViewLogros");
		[Scene("TutorialViewer")] public static void TutorialViewer() => Screen<TutorialViewer>("TutorialViewer");
		// The tutorial's overlay, as the menus before it leave the game: tutorial state on, the hints' state made.
		[Scene("TutorialInGame")]
		public static void TutorialInGame()
		{
			GlobalData.state = GameState.PLAYING_TUTORIAL;
			if (DefaultGUI.tutorial_state == null) DefaultGUI.tutorial_state = new DefaultGUI.TutorialState();
			new GameObject("public");
			Screen<TutorialInGame>("TutorialInGame");
		}
		[Scene("Interstitial")] public static void Interstitial() => Screen<Interstitial>("Interstitial");
		[Scene("testclick")] public static void Testclick() => Screen<testclick>("testclick");
	}
}
