// Scene entries of the developers' tools and small helpers: the objects and public fields each one's code reads.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Tools
	{
		static GameObject Obj(string name, GameObject parent = null)
		{
			GameObject g = new GameObject(name);
			if (parent != null) g.transform.parent = parent.transform;
			return g;
		}

		static T Screen<T>(string name) where T : Component => Scenes.Screen<T>(Obj(name));

		// The crest/kit generator: a camera over three coloured planes, the middle one showing the pattern of the shirt type.
		internal static GameObject Generador()
		{
			GameObject g = Obj("generador");
			g.AddComponent<UnityEngine.Camera>().targetTexture = new RenderTexture(256, 256, 24);
			foreach (string p in new[] { "01_pla_aro", "02_pla_fons", "03_pla_colors_principals" }) Obj(p, g).AddComponent<MeshRenderer>();
			// The three crest textures, escut_0 to escut_2, are blank 256x256 images with only
			// their names set.
			g.AddComponent<GenEscuts>().textures = new Texture[] { new Texture2D(256, 256) { name = "escut_0" }, new Texture2D(256, 256) { name = "escut_1" }, new Texture2D(256, 256) { name = "escut_2" } };
			return g;
		}

		// Players of the game database (id = team * 100 + number) in place of the tools' own list.
		static readonly int[] players = { 101, 210, 1004, 1612, 29405 };

		[Scene("GenEscuts")] public static void GenEscuts() => Generador();
		[Scene("GenAllEscuts")] public static void GenAllEscuts() => Screen<GenAllEscuts>("GenAllEscuts").generador = Generador();

		[Scene("generateKits")]
		public static void GenerateKits()
		{
			Obj("player 1").AddComponent<MeshRenderer>();
			generateKits k = Screen<generateKits>("generateKits");
			k.textgen = Generador();
			k.players = players;
		}

		[Scene("multiteam")]
		public static void Multiteam()
		{
			Obj("Main Camera").AddComponent<UnityEngine.Camera>();
			GameObject prefab = Obj("player_prefab");
			Obj("player_normal_mesh", prefab).AddComponent<SkinnedMeshRenderer>();
			multiteam m = Screen<multiteam>("multiteam");
			m.textgen = Generador();
			m.player_prefab = prefab;
			m.players = players;
		}

		[Scene("testball")]
		public static void Testball()
		{
			GameObject b = Obj("ball");
			b.transform.position = new Vector3(0, 40, 400);
			b.AddComponent<Rigidbody>();
			b.AddComponent<SphereCollider>();
			b.AddComponent<testball>();
		}

		[Scene("CameraCardboard")]
		public static void CameraCardboard()
		{
			Obj("arrow1").transform.position = new Vector3(10, 0, 30);
			GameObject c = Obj("Main Camera");
			c.AddComponent<UnityEngine.Camera>();
			c.AddComponent<CameraCardboard>();
		}

		[Scene("getrans")]
		public static void Getrans()
		{
			GameObject gk = Obj("gk");
			Obj("ball_root", Obj("player_root__CA", gk));
			Obj("getrans").AddComponent<getrans>().gk = gk;
		}

		[Scene("AnimationControllerSimple")]
		public static void AnimationControllerSimple()
		{
			GameObject p = Obj("player");
			p.AddComponent<Animation>();
			AnimationControllerSimple a = p.AddComponent<AnimationControllerSimple>();
			a.ballRoot = Obj("ball_root", Obj("player_root__CA", p)).transform;
			a.ball = Obj("ball");
		}

		[Scene("RandomPlay")]
		public static void RandomPlay()
		{
			GameObject g = Obj("publico");
			Animation a = g.AddComponent<Animation>();
			// The only clip is an empty AnimationClip, added under the name idle.
			a.AddClip(new AnimationClip(), "idle");
			g.AddComponent<RandomPlay>();
		}

		[Scene("StartBlink")]
		public static void StartBlink()
		{
			StartBlink s = Obj("StartBlink").AddComponent<StartBlink>();
			s.blink = Obj("blink", s.gameObject);
			s.blink.SetActive(false);
		}

		[Scene("LocaleTextReplacer")]
		public static void LocaleTextReplacer()
		{
			GameObject g = Obj("label");
			g.AddComponent<Text>().text = "Loading";
			// The label starts with the fixed text Loading and uses the UpperCase format.
			g.AddComponent<LocaleTextReplacer>().format = global::LocaleTextReplacer.TextFormat.UpperCase;
		}

		[Scene("in_app_loading")]
		public static void InAppLoading()
		{
			UIInAppLoading u = Obj("UIInAppLoading").AddComponent<UIInAppLoading>();
			u.labelTitle = Obj("title", u.gameObject).AddComponent<Text>();
			u.labelMessage = Obj("message", u.gameObject).AddComponent<Text>();
			Obj("loading_icon", u.gameObject).AddComponent<UILoadingAnimationIcon>();
		}
	}
}
