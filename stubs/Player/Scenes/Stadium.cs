// Scene entries of the match: every stadium name GlobalData.goToPlayMatch builds, and PenaltiesLevel.
// Prefabs are object trees with the child names and components the match code looks up; no art.
using UnityEngine;

namespace Host
{
	public static class Stadium
	{
		/// <summary>
		/// All twelve stadium names call the same Build, so day, night, rain, dawn and the sma_ and
		/// med_ variants give identical objects here.
		/// </summary>
		[Scene("dayStadiumLevel")] public static void S1() => Build();
		[Scene("nightStadiumLevel")] public static void S2() => Build();
		[Scene("rainStadiumLevel")] public static void S3() => Build();
		[Scene("dawnStadiumLevel")] public static void S4() => Build();
		[Scene("sma_dayStadiumLevel")] public static void S5() => Build();
		[Scene("sma_nightStadiumLevel")] public static void S6() => Build();
		[Scene("sma_rainStadiumLevel")] public static void S7() => Build();
		[Scene("sma_dawnStadiumLevel")] public static void S8() => Build();
		[Scene("med_dayStadiumLevel")] public static void S9() => Build();
		[Scene("med_nightStadiumLevel")] public static void S10() => Build();
		[Scene("med_rainStadiumLevel")] public static void S11() => Build();
		[Scene("med_dawnStadiumLevel")] public static void S12() => Build();

		static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			GameObject g = new GameObject(name);
			if (parent != null) g.transform.parent = parent.transform;
			g.transform.localPosition = new Vector3(x, y, z);
			return g;
		}
		static GameObject Path(GameObject root, string path)
		{
			foreach (string part in path.Split('/')) root = root.transform.Find(part)?.gameObject ?? Obj(part, root);
			return root;
		}
		/// <summary>
		/// Every texture here is a blank 8x8 with only its name set.
		/// </summary>
		static Texture2D Tex(string name) => new Texture2D(8, 8) { name = name };
		static GameObject Shown(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			GameObject g = Obj(name, parent, x, y, z);
			g.AddComponent<MeshRenderer>();
			g.AddComponent<Animation>();
			return g;
		}
		static T Trigger<T>(GameObject g, Vector3 size) where T : Component
		{
			BoxCollider b = g.AddComponent<BoxCollider>();
			b.size = size;
			b.center = new Vector3(0, size.y / 2, 0);
			b.isTrigger = true;
			return g.AddComponent<T>();
		}
		static void Solid(string name, Vector3 at, Vector3 size) => Obj(name, null, at.x, at.y, at.z).AddComponent<BoxCollider>().size = size;

		// A player, keeper or referee model as AnimationController and personalizer find it.
		static GameObject Model(string name, bool keeper, bool referee, GameObject ball)
		{
			GameObject g = Obj(name);
			if (referee) g.tag = "referee";
			Obj("Fire_particles", g).AddComponent<ParticleSystem>();
			Obj(keeper ? "striker3d_avatar_GK_01" : "player_normal_mesh", g).AddComponent<SkinnedMeshRenderer>();
			if (!keeper) Shown("explode_plane", g);
			Path(g, "player_root__CA/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head");
			AnimationController a = g.AddComponent<AnimationController>();
			a.ballRoot = Path(g, "player_root__CA/ball_root").transform;
			a.ball = ball;
			a.isReferee = referee;
			// The two model materials and the five hair materials are all built from a null
			// shader, with no texture or colour set.
			a.material_normal = new Material((Shader)null);
			a.material_prirera = new Material((Shader)null);
			g.AddComponent<personalizer>().hairMaterial = new[] { new Material((Shader)null), new Material((Shader)null), new Material((Shader)null), new Material((Shader)null), new Material((Shader)null) };
			return g;
		}

		static AudioController Audio()
		{
			GameObject g = Obj("AudioController");
			AudioController a = g.AddComponent<AudioController>();
			foreach (var f in typeof(AudioController).GetFields())
				if (f.FieldType == typeof(AudioSource)) f.SetValue(a, Obj(f.Name, g).AddComponent<AudioSource>());
			return a;
		}

		static GameObject Ball(float z, float r)
		{
			GameObject b = Obj("CompleteBall", null, 0, 4, z);
			b.tag = "ball";
			Obj("ball", b).AddComponent<SphereCollider>().radius = r;
			Shown("shadow_01", b);
			return b;
		}

		static UnityEngine.Camera MainCamera(Vector3 at, Vector3 look)
		{
			GameObject c = Obj("Main Camera", null, at.x, at.y, at.z);
			c.tag = "MainCamera";
			c.transform.LookAt(look);
			UnityEngine.Camera cam = c.AddComponent<UnityEngine.Camera>();
			c.AddComponent<CaptureFrame>();
			c.AddComponent<FingerTrail>().trailObject = EngineHost.Prefab(Shown("finger_trail"));
			return cam;
		}

		// A screen of the match overlays.
		static void Gui<T>(string name) where T : Component => Scenes.Screen<T>(Obj(name));

		static void Build()
		{
			if (GlobalData.currentcompetition == null) GlobalData.currentcompetition = new SavedCompetition();	// opened straight from the host
			GameObject globalsGO = Obj("Globals");
			Globals g = globalsGO.AddComponent<Globals>();
			globalsGO.AddComponent<ShootGUI>();
			globalsGO.AddComponent<accelerometerController>();
			GameObject ball = Ball(0, 6.1f);
			Shown("Particle System", ball);
			Shown("Particle System 2", ball);
			Shown("arrow1", null).tag = "arrow";
			Obj("campos", GameObject.Find("arrow1"), 0, 120, -200);
			Shown("arrow2", null).tag = "arrow";

			g.tallMidLittle = new[] { EngineHost.Prefab(Model("player", false, false, ball)) };
			g.gk = EngineHost.Prefab(Model("gk", true, false, ball));
			g.gkVisitor = EngineHost.Prefab(Model("gkVisitor", true, false, ball));
			g.refereeGO = EngineHost.Prefab(Model("referee", false, true, ball));
			GameObject mark = Obj("area_tutorial");
			Shown("area_mark", mark);
			g.areaToMarkTutorial = EngineHost.Prefab(mark);
			g.goal = Shown("goal");
			g.you_win = Tex("you_win");
			g.you_lose = Tex("you_lose");
			g.drawn_match = Tex("drawn_match");
			g.joystickBorder = Tex("joystick_border");
			g.arrowGUITextRight = Tex("arrow_gui");
			g.textgen = Tools.Generador();
			foreach (string n in new[] { "00", "01", "10", "11" })
			{
				// Each repeat camera is fixed at height 60, and the digits pick its corner: 0
				// gives +150 on x and +500 on z. For example, cameraRepeat01 sits at (150, 60,
				// -500) and cameraRepeat10 at (-150, 60, 500). All four start disabled.
				GameObject rc = Obj("cameraRepeat" + n, null, n[0] == '0' ? 150 : -150, 60, n[1] == '0' ? 500 : -500);
				rc.AddComponent<UnityEngine.Camera>().enabled = false;
				typeof(Globals).GetField("cameraRepeat" + n).SetValue(g, rc);
			}

			UnityEngine.Camera cam = MainCamera(new Vector3(700, 400, 0), Vector3.zero);
			GameObject main = cam.gameObject;
			main.AddComponent<global::Camera>();
			main.AddComponent<CameraFollow>().enabled = false;
			main.AddComponent<trailOpenGL>().trailMaterial = new Material((Shader)null);
			foreach (string n in new[] { "Plane01", "Plane02", "Plane_clash", "energyBarMask" }) Shown(n, main);
			Obj("CameraPreview").AddComponent<CameraPreview>();
			GameObject fk = Obj("FreeKickCamera");
			fk.tag = "MainCamera";	// Camera.main while it films the free kick
			fk.AddComponent<UnityEngine.Camera>().enabled = false;
			fk.AddComponent<CameraFreekick>();
			Obj("Joystick").AddComponent<Joystick>();
			Audio();
			for (int i = 1; i <= 2; i++)
			{
				float side = i == 1 ? 1 : -1;
				// Goal 1 stands at z +705 and goal 2 at -705. Each has a 148x56x30 trigger whose
				// centre is raised half its height, to y 28, and only goal 1 gets the NetSystem.
				GameObject p = Obj("porteria_0" + i, null, 0, 0, side * 705);
				GameObject net = Shown("porteria_xarxa_01", p);
				net.AddComponent<InteractiveCloth>();
				Trigger<Porteria>(p, new Vector3(148, 56, 30)).clothObj = net;
				p.AddComponent<soundGoal>();
				Trigger<soundCasiGoal>(Obj("casi_gol", p), new Vector3(320, 90, 30));
				if (i == 1) p.AddComponent<NetSystem>();
			}
			// The ground and the stands, behind where the free-kick camera can stand: CameraFreekick's raycast finds there the end
			// of a swipe that misses the goal.
			Solid("ground", new Vector3(0, -6, 0), new Vector3(1600, 10, 1900));
			// With s at 1 and then -1, the end stands sit at z ±900 and the side stands at x ±700.
			// Each is a 400-high solid box.
			foreach (float s in new[] { 1f, -1f })
			{
				Solid("grada_fons", new Vector3(0, 0, s * 900), new Vector3(1600, 400, 40));
				Solid("grada_lateral", new Vector3(s * 700, 0, 0), new Vector3(40, 400, 1900));
			}
			Obj("TouchShootTutorial").AddComponent<TouchShootTutorial>();
			Gui<MatchPauseStats>("pause_menu");
			// The tutorial overlay is added only when the state is TUTORIAL.
			if (GlobalData.state == GameState.TUTORIAL) Gui<TutorialInGame>("TutorialInGame");
		}

		[Scene("PenaltiesLevel")]
		public static void Penalties()
		{
			Obj("TouchShootTutorial").AddComponent<TouchShootTutorial>();
			AudioController audio = Audio();
			MainCamera(new Vector3(0, 45, 430), new Vector3(0, 25, 690));
			GameObject ball = Ball(560, 4);
			GameObject arrowShot = Shown("arrow_shot", null, 0, 1, 580);
			ballPhysics bp = ball.AddComponent<ballPhysics>();
			bp.arrow = arrowShot;
			bp.audioController = audio;
			GameObject keeper = Model("gk", true, false, ball);
			keeper.transform.position = new Vector3(0, 0, 680);
			foreach (float x in new[] { -12f, 12f })
			{
				// The keeper has two hands, at x -12 and +12 and height 16. Each is a trigger
				// sphere of radius 10 with the collision component.
				GameObject hand = Obj(x < 0 ? "hand_L" : "hand_R", keeper, x, 16, 0);
				SphereCollider sc = hand.AddComponent<SphereCollider>();
				sc.radius = 10;
				sc.isTrigger = true;
				hand.AddComponent<collision>();
			}
			GateKeeperAI ai = keeper.AddComponent<GateKeeperAI>();
			ai.animation = keeper.GetComponent<AnimationController>();
			ai.ball = ball;
			ai.arrow = Shown("arrow_keeper", null, 0, 1, 670);
			Trigger<soundGoal>(Obj("porteria_01", null, 0, 0, 718), new Vector3(148, 56, 30));
			Obj("tutorial_goal_1", null, -50, 30, 690);
			Obj("tutorial_goal_2", null, 50, 30, 690);
			Control c = Obj("Control").AddComponent<Control>();
			c.goal = Shown("goal");
			c.ball = ball;
			c.portero = keeper;
			c.textgen = Tools.Generador();
			c.you_win = Tex("you_win");
			c.you_lose = Tex("you_lose");
			Obj("guiPenalty").AddComponent<guiPenalty>();
			// Here pause_menu is an empty object, unlike the match build, which gives it
			// MatchPauseStats.
			Obj("pause_menu");
		}
	}
}
