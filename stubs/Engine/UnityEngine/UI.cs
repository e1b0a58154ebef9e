// Stand-in for Unity's uGUI (UnityEngine.UI Text/Image/Button), UnityEvent and the EventSystems interfaces: they hold their values;
// the player reads active Texts and presses Buttons by their Text.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 a);
	public partial class UnityEventBase { }
	public partial class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction a) => calls.Add(a);
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}
	public partial class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> a) => calls.Add(a);
		public void Invoke(T0 v) { foreach (UnityAction<T0> a in calls.ToArray()) a(v); }
	}
}

namespace UnityEngine.EventSystems
{
	public partial class UIBehaviour : MonoBehaviour { public virtual bool IsActive() => isActiveAndEnabled; }
	public partial class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
	}
	public partial class BaseEventData { public BaseEventData(EventSystem e) { } public void Use() { } }
	public partial class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem e) : base(e) { }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
	}
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData e); }
}

namespace UnityEngine.UI
{
	public partial class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
		/// <summary>
		/// Stays null until set, where Unity's getter falls back to the graphic's default material.
		/// </summary>
		public Material material { get; set; }
	}
	public partial class MaskableGraphic : Graphic { }
	public partial class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
	}
	public partial class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite { get; set; }
		public Type type { get; set; }
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
		float fill = 1;
	}
	public partial class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		/// <summary>
		/// Does nothing here, while Unity makes this the EventSystem's selected object.
		/// </summary>
		public virtual void Select() { }
	}
	public partial class Button : Selectable, IPointerClickHandler
	{
		public partial class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		public virtual void OnPointerClick(PointerEventData e) { if (IsActive() && interactable) onClick.Invoke(); }
	}
	public partial class Canvas : Behaviour { }
}

namespace UnityEngine
{
	public static partial class EngineHost
	{
		// Texts of the active uGUI Text components, in scene order.
		public static IEnumerable<string> UITexts() => World.Live().OfType<Text>().Where(t => t.on).Select(t => t.text);
		// Presses the first active, interactable uGUI Button whose own or child Text holds the text (case-insensitive); false if none.
		public static bool ClickUI(string text)
		{
			Button b = World.Live().OfType<Button>().FirstOrDefault(x => x.on && x.interactable &&
				x.GetComponentsInChildren<Text>().Any(t => t.text != null && t.text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
			if (b == null) return false;
			b.OnPointerClick(new PointerEventData(EventSystem.current));
			return true;
		}
	}
}
