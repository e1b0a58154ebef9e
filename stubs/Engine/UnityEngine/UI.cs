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
		public void RemoveListener(UnityAction a) => calls.Remove(a);
		public void RemoveAllListeners() => calls.Clear();
		public int GetPersistentEventCount() => 0;
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}
	public partial class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> a) => calls.Add(a);
		public void RemoveListener(UnityAction<T0> a) => calls.Remove(a);
		public void RemoveAllListeners() => calls.Clear();
		public void Invoke(T0 v) { foreach (UnityAction<T0> a in calls.ToArray()) a(v); }
	}
}

namespace UnityEngine.EventSystems
{
	public partial class UIBehaviour : MonoBehaviour { public virtual bool IsActive() => isActiveAndEnabled; }
	public partial class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject g) => currentSelectedGameObject = g;
		public bool IsPointerOverGameObject() => false;
		public bool IsPointerOverGameObject(int id) => false;
	}
	public partial class BaseEventData { public BaseEventData(EventSystem e) { } public GameObject selectedObject { get; set; } public void Use() { } }
	public enum PointerEventDataInputButton { Left, Right, Middle }
	public partial class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem e) : base(e) { }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public int clickCount { get; set; }
		public int pointerId { get; set; }
		public GameObject pointerPress { get; set; }
	}
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData e); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData e); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData e); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData e); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData e); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData e); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData e); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData e); }
}

namespace UnityEngine.UI
{
	public partial class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
		public Material material { get; set; }
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform => GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>();
		public void SetAllDirty() { }
		public void CrossFadeAlpha(float a, float d, bool ignoreTimeScale) => color = new Color(color.r, color.g, color.b, a);
	}
	public partial class MaskableGraphic : Graphic { }
	public partial class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool resizeTextForBestFit { get; set; }
		public bool supportRichText { get; set; } = true;
		public float lineSpacing { get; set; } = 1;
	}
	public partial class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get => sprite; set => sprite = value; }
		public Type type { get; set; }
		public FillMethod fillMethod { get; set; }
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
		float fill = 1;
		public bool fillClockwise { get; set; } = true;
		public int fillOrigin { get; set; }
		public bool preserveAspect { get; set; }
		public void SetNativeSize() { }
	}
	public partial class RawImage : MaskableGraphic { public Texture texture { get; set; } public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1); }
	public partial class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		public Graphic targetGraphic { get; set; }
		public virtual void Select() { }
	}
	public partial class Button : Selectable, IPointerClickHandler
	{
		public partial class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		public virtual void OnPointerClick(PointerEventData e) { if (IsActive() && interactable) onClick.Invoke(); }
	}
	public partial class Toggle : Selectable
	{
		public partial class ToggleEvent : UnityEvent<bool> { }
		bool v;
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		public bool isOn { get => v; set { if (v == value) return; v = value; onValueChanged.Invoke(v); } }
	}
	public partial class Slider : Selectable
	{
		public partial class SliderEvent : UnityEvent<float> { }
		float v;
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float value { get => v; set { v = Mathf.Clamp(value, minValue, maxValue); onValueChanged.Invoke(v); } }
	}
	public partial class ScrollRect : UIBehaviour { public Vector2 normalizedPosition { get; set; } public float verticalNormalizedPosition { get; set; } public float horizontalNormalizedPosition { get; set; } }
	public partial class Canvas : Behaviour { public int sortingOrder { get; set; } }
	public partial class CanvasGroup : Component { public float alpha { get; set; } = 1; public bool interactable { get; set; } = true; public bool blocksRaycasts { get; set; } = true; }
}

namespace UnityEngine
{
	public partial class RectTransform : Component
	{
		public Vector2 anchoredPosition { get; set; }
		public Vector2 sizeDelta { get; set; }
		public Vector2 anchorMin { get; set; }
		public Vector2 anchorMax { get; set; }
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
	}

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
