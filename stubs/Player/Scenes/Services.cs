// Scenes of the services jobs: the events screen with its ranking panel, the career names screen and the skill upgrades.
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	public static class ServicesScenes
	{
		// The game's server stand-in runs inside the player when nothing listens at its URL yet.
		[ModuleInitializer]
		internal static void IniciarServidor() { global::Servidor.Iniciar(); }

		static GameObject Nodo(string name, GameObject parent)
		{
			GameObject g = new GameObject(name);
			if (parent != null) g.transform.parent = parent.transform;
			return g;
		}

		static Button Boton(string name, GameObject parent, UnityAction accion)
		{
			Button b = Nodo(name, parent).AddComponent<Button>();
			// Each button's label is a single Text child whose text is the button's own name.
			Nodo("Text", b.gameObject).AddComponent<Text>().text = name;
			b.onClick.AddListener(accion);
			return b;
		}

		// Every Text and Image field of the component becomes a child object of the given panel, named as the field.
		static void Campos(Component c, System.Func<string, GameObject> panel)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.FieldType == typeof(Text) || f.FieldType == typeof(Image)) f.SetValue(c, Nodo(f.Name, panel(f.Name)).AddComponent(f.FieldType));
		}

		[Scene("career_options")] public static void CareerOptions() => MenuScenes.Screen<CareerOptions>("CareerOptions");

		[Scene("eventos")]
		public static void Eventos()
		{
			GameObject canvas = Nodo("Canvas", null);
			EventosView v = MenuScenes.Screen<EventosView>("EventosView");
			v.panelEscoger = Nodo("panelEscoger", canvas);
			v.panelEvent = Nodo("panelEvent", canvas);
			v.panelRanking = Nodo("panelRanking", canvas);
			v.panelInfo = Nodo("panelInfo", canvas);
			v.cajaEventoActivo = Nodo("cajaEventoActivo", v.panelEvent);
			Campos(v, n => n.StartsWith("esc") ? v.panelEscoger : v.cajaEventoActivo);
			Boton("Equipo1", v.panelEscoger, v.OnButtonEquipo1);
			Boton("Equipo2", v.panelEscoger, v.OnButtonEquipo2);
			v.botRanking = Boton("Ranking", v.panelEvent, v.OnButtonRanking);
			v.botCobrar = Boton("Cobrar", v.panelEvent, v.OnButtonCobrar);
			Boton("Info", v.panelEvent, v.OnButtonInfo);
			v.infoPanels = new GameObject[7];
			for (int i = 0; i < 7; i++) v.infoPanels[i] = Nodo("premio" + (i + 1), v.panelInfo);
			v.botCobrarPermio = Boton("CobrarPremio", v.panelInfo, v.OnButtonCobrarPremio);

			EventosRankingView r = v.panelRanking.AddComponent<EventosRankingView>();
			r.content = Nodo("content", v.panelRanking);
			r.boxes = new BoxEventRank[0];	// as the scene serialises the empty array
			Campos(r, n => v.panelRanking);
			r.prevButton = Boton("RankPrev", v.panelRanking, r.OnPrevButton);
			r.nextButton = Boton("RankNext", v.panelRanking, r.OnNextButton);
			Boton("GameServicesRanking", v.panelRanking, r.OnGameServicesRanking);
			// The ranking box prefab is an inactive object with no parent. It holds only
			// BoxEventRank and the Text and Image children that Campos adds from its fields.
			r.boxPrefab = Nodo("BoxEventRank", null);
			r.boxPrefab.SetActive(false);
			Campos(r.boxPrefab.AddComponent<BoxEventRank>(), n => r.boxPrefab);
		}

		[Scene("UpgradeHabilities")]
		public static void UpgradeHabilities()
		{
			GameObject canvas = Nodo("Canvas", null);
			UpgradeHabilities u = MenuScenes.Screen<UpgradeHabilities>("UpgradeHabilities");
			u.guideTransform = canvas.transform;
			u.fillRects = new Image[5];
			u.payButtons = new Button[5];
			u.payTexts = new Text[5];
			for (int i = 0; i < 5; i++) {
				int h = i;
				GameObject fila = Nodo("habilidad" + (i + 1), canvas);
				u.fillRects[i] = Nodo("fill", fila).AddComponent<Image>();
				u.payButtons[i] = Boton("Pay" + (i + 1), fila, () => u.OnButtonBuyHability(h));
				u.payTexts[i] = Nodo("price", u.payButtons[i].gameObject).AddComponent<Text>();
			}
		}
	}
}
