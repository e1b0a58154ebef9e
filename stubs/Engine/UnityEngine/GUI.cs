// Stand-in for Unity's immediate-mode GUI: every label, box, texture, button and field is recorded with its screen rect;
// buttons, toggles and fields answer the player's scripted click and typing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }
	public enum TextClipping { Overflow, Clip }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12, Ignore = 11 }

	// One recorded GUI draw of the last frame: kind (label, box, texture, button, toggle, textfield), screen rect, text, texture name.
	public sealed class GUIDraw
	{
		public string Kind, Text, Texture; public Rect Rect; public bool Clickable;
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0} [{1:0},{2:0},{3:0},{4:0}]{5}{6}", Kind, Rect.x, Rect.y, Rect.width, Rect.height,
			string.IsNullOrEmpty(Text) ? "" : " \"" + Text.Replace("\n", "\\n") + "\"", string.IsNullOrEmpty(Texture) ? "" : " <" + Texture + ">");
	}

	public partial class GUIContent
	{
		public string text, tooltip; public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(GUIContent c) { text = c.text; tooltip = c.tooltip; image = c.image; }
		public static GUIContent none => new GUIContent("");
	}

	public partial class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
		public int horizontal => left + right;
		public int vertical => top + bottom;
		public Rect Add(Rect r) => new Rect(r.x - left, r.y - top, r.width + horizontal, r.height + vertical);
		public Rect Remove(Rect r) => new Rect(r.x + left, r.y + top, r.width - horizontal, r.height - vertical);
	}

	public partial class GUIStyleState { public Texture2D background; public Color textColor = Color.black; }

	public partial class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState(),
			onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState(), onFocused = new GUIStyleState();
		public RectOffset border = new RectOffset(), margin = new RectOffset(), padding = new RectOffset(), overflow = new RectOffset();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap, richText = true, stretchWidth = true, stretchHeight;
		public TextClipping clipping;
		public ImagePosition imagePosition;
		public Vector2 contentOffset;
		public float fixedWidth, fixedHeight;
		public GUIStyle() { }
		public GUIStyle(GUIStyle o)
		{
			if (o == null) return;
			name = o.name; font = o.font; fontSize = o.fontSize; fontStyle = o.fontStyle; alignment = o.alignment; wordWrap = o.wordWrap; richText = o.richText;
			stretchWidth = o.stretchWidth; stretchHeight = o.stretchHeight; clipping = o.clipping; imagePosition = o.imagePosition; contentOffset = o.contentOffset;
			fixedWidth = o.fixedWidth; fixedHeight = o.fixedHeight;
			normal = Copy(o.normal); hover = Copy(o.hover); active = Copy(o.active); focused = Copy(o.focused);
			onNormal = Copy(o.onNormal); onHover = Copy(o.onHover); onActive = Copy(o.onActive); onFocused = Copy(o.onFocused);
			border = Copy(o.border); margin = Copy(o.margin); padding = Copy(o.padding); overflow = Copy(o.overflow);
		}
		static GUIStyleState Copy(GUIStyleState s) => new GUIStyleState { background = s.background, textColor = s.textColor };
		static RectOffset Copy(RectOffset r) => new RectOffset(r.left, r.right, r.top, r.bottom);
		public static implicit operator GUIStyle(string name) => GUI.skin.GetStyle(name);
		public static GUIStyle none => new GUIStyle { name = "none" };
		/// <summary>
		/// Records a label with the given rect, text and image (or the normal background), ignoring
		/// the hover, active, on and focus flags, whereas Unity's GUIStyle.Draw renders the style
		/// in the matching state.
		/// </summary>
		public void Draw(Rect r, GUIContent c, bool hover, bool active, bool on, bool focus) => GUI.Record("label", r, c?.text, c?.image ?? normal.background);
		public void Draw(Rect r, string t, bool hover, bool active, bool on, bool focus) => GUI.Record("label", r, t, normal.background);
	}

	// A skin file (.guiskin) is JSON: {"font": "path", "styles": {"name": {"fontSize": 24, "alignment": "MiddleCenter", "fontStyle": "Bold",
	// "wordWrap": true, "textColor": [r,g,b,a], "background": "resource path", "hover": "path", "active": "path", "padding": [l,r,t,b]}}}.
	public partial class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = S("box", TextAnchor.UpperCenter), button = S("button", TextAnchor.MiddleCenter), label = S("label", TextAnchor.UpperLeft, true),
			textField = S("textfield", TextAnchor.UpperLeft), textArea = S("textarea", TextAnchor.UpperLeft, true), toggle = S("toggle", TextAnchor.UpperLeft),
			window = S("window", TextAnchor.UpperCenter), horizontalSlider = S("horizontalslider"), horizontalSliderThumb = S("horizontalsliderthumb"),
			verticalSlider = S("verticalslider"), verticalSliderThumb = S("verticalsliderthumb"), horizontalScrollbar = S("horizontalscrollbar"),
			horizontalScrollbarThumb = S("horizontalscrollbarthumb"), horizontalScrollbarLeftButton = S("horizontalscrollbarleftbutton"),
			horizontalScrollbarRightButton = S("horizontalscrollbarrightbutton"), verticalScrollbar = S("verticalscrollbar"),
			verticalScrollbarThumb = S("verticalscrollbarthumb"), verticalScrollbarUpButton = S("verticalscrollbarupbutton"),
			verticalScrollbarDownButton = S("verticalscrollbardownbutton"), scrollView = S("scrollview");
		public GUIStyle[] customStyles = new GUIStyle[0];
		static GUIStyle S(string n, TextAnchor a = TextAnchor.UpperLeft, bool wrap = false) => new GUIStyle { name = n, alignment = a, wordWrap = wrap };
		IEnumerable<GUIStyle> All => new[] { box, button, label, textField, textArea, toggle, window, horizontalSlider, horizontalSliderThumb, verticalSlider, verticalSliderThumb,
			horizontalScrollbar, horizontalScrollbarThumb, verticalScrollbar, verticalScrollbarThumb, scrollView }.Concat(customStyles);
		public GUIStyle FindStyle(string n) => All.FirstOrDefault(s => string.Equals(s.name, n, StringComparison.OrdinalIgnoreCase));
		public GUIStyle GetStyle(string n)
		{
			GUIStyle s = FindStyle(n);
			if (s != null) return s;
			Debug.LogWarning("Unable to find style '" + n + "' in skin '" + name + "'");
			s = new GUIStyle { name = n };
			customStyles = customStyles.Append(s).ToArray();
			return s;
		}
		internal static GUISkin FromFile(string file)
		{
			GUISkin skin = new GUISkin();
			try
			{
				using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
				JsonElement r = doc.RootElement;
				if (r.TryGetProperty("font", out JsonElement f)) skin.font = Resources.Load(f.GetString(), typeof(Font)) as Font;
				if (r.TryGetProperty("styles", out JsonElement styles))
					foreach (JsonProperty p in styles.EnumerateObject())
					{
						GUIStyle s = skin.FindStyle(p.Name);
						if (s == null) { s = new GUIStyle { name = p.Name }; skin.customStyles = skin.customStyles.Append(s).ToArray(); }
						Apply(s, p.Value);
					}
			}
			catch (Exception e) { Debug.LogError("skin " + file + ": " + e.Message); }
			return skin;
		}
		static void Apply(GUIStyle s, JsonElement v)
		{
			foreach (JsonProperty p in v.EnumerateObject())
			{
				JsonElement x = p.Value;
				switch (p.Name)
				{
					case "fontSize": s.fontSize = x.GetInt32(); break;
					case "alignment": s.alignment = Enum.Parse<TextAnchor>(x.GetString(), true); break;
					case "fontStyle": s.fontStyle = Enum.Parse<FontStyle>(x.GetString(), true); break;
					case "wordWrap": s.wordWrap = x.GetBoolean(); break;
					case "font": s.font = Resources.Load(x.GetString(), typeof(Font)) as Font; break;
					case "textColor": { float[] c = x.EnumerateArray().Select(e => e.GetSingle()).ToArray(); s.normal.textColor = s.hover.textColor = s.active.textColor = new Color(c[0], c[1], c[2], c.Length > 3 ? c[3] : 1); break; }
					case "background": s.normal.background = Resources.Load(x.GetString(), typeof(Texture2D)) as Texture2D; break;
					case "hover": s.hover.background = Resources.Load(x.GetString(), typeof(Texture2D)) as Texture2D; break;
					case "active": s.active.background = Resources.Load(x.GetString(), typeof(Texture2D)) as Texture2D; break;
					case "padding": case "margin": case "border":
						{
							int[] o = x.EnumerateArray().Select(e => e.GetInt32()).ToArray();
							RectOffset ro = new RectOffset(o[0], o[1], o[2], o[3]);
							if (p.Name == "padding") s.padding = ro; else if (p.Name == "margin") s.margin = ro; else s.border = ro;
							break;
						}
				}
			}
		}
	}

	public partial class Event
	{
		public static Event current { get; internal set; } = new Event();
		public EventType type { get; set; } = EventType.Repaint;
		public Vector2 mousePosition { get; set; }
		public Vector2 delta { get; set; }
		public int button { get; set; }
		public char character { get; set; }
		public bool shift, control, alt, command;
		public void Use() => type = EventType.Used;
	}

	public static partial class GUI
	{
		internal static List<GUIDraw> draws = new List<GUIDraw>(), lastDraws = new List<GUIDraw>();
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;
		static GUISkin defaultSkin, currentSkin;
		static Rect? focusRect;
		static int textFields;
		static readonly Dictionary<Behaviour, int> depths = new Dictionary<Behaviour, int>();
		internal static Vector2? click;   // the scripted click of this frame, GUI (top-left) screen coordinates
		internal static bool clickUsed;
		public static GUISkin skin { get => currentSkin ??= (defaultSkin ??= new GUISkin { name = "default" }); set => currentSkin = value; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static bool changed { get; set; }
		public static int depth { get; set; }
		public static string tooltip { get; set; } = "";

		internal static void Reset() { draws.Clear(); lastDraws = new List<GUIDraw>(); focusRect = null; currentSkin = null; click = null; depths.Clear(); }
		internal static void RunOnGUI()
		{
			draws = new List<GUIDraw>();
			textFields = 0; clickUsed = false;
			foreach (Camera c in Camera.allCameras) foreach (MonoBehaviour m in c.go.comps.OfType<MonoBehaviour>().ToArray()) { Camera.current = c; World.Call(m, "OnPreRender"); World.Call(m, "OnPostRender"); }
			Camera.current = null;
			var list = World.Live().OfType<MonoBehaviour>().Where(b => b.on && b.started && World.Method(b.GetType(), "OnGUI", 0) != null).ToList();
			foreach (MonoBehaviour b in list.OrderBy(b => depths.TryGetValue(b, out int d) ? d : 0).ToArray())
			{
				if (b.destroyed || !b.isActiveAndEnabled) continue;
				matrix = Matrix4x4.identity; color = backgroundColor = contentColor = Color.white; enabled = true; depth = 0; changed = false;
				currentSkin = null; groups.Clear(); offset = Vector2.zero;
				Event.current = new Event { type = click.HasValue && !clickUsed ? EventType.MouseDown : EventType.Repaint, mousePosition = click.HasValue ? ToLocal(click.Value) : ToLocal(Input.mousePosition.Flip()) };
				World.Call(b, "OnGUI");
				depths[b] = depth;
			}
			if (click.HasValue && !clickUsed && focusRect.HasValue && !focusRect.Value.Contains(click.Value)) focusRect = null;
			Event.current = new Event();
			lastDraws = draws;
			Input.typedUsed |= textFields > 0;
		}

		internal static Vector2 ToScreen(Vector2 p) => matrix.MultiplyPoint3x4(p + offset);
		internal static Vector2 ToLocal(Vector2 p) => (Vector2)matrix.inverse.MultiplyPoint3x4(p) - offset;
		static Rect ScreenRect(Rect r)
		{
			Vector2 a = ToScreen(new Vector2(r.xMin, r.yMin)), b = ToScreen(new Vector2(r.xMax, r.yMax)), c = ToScreen(new Vector2(r.xMin, r.yMax)), d = ToScreen(new Vector2(r.xMax, r.yMin));
			return Rect.MinMaxRect(Mathf.Min(a.x, b.x, c.x, d.x), Mathf.Min(a.y, b.y, c.y, d.y), Mathf.Max(a.x, b.x, c.x, d.x), Mathf.Max(a.y, b.y, c.y, d.y));
		}
		internal static GUIDraw Record(string kind, Rect r, string text, Texture tex, bool clickable = false)
		{
			GUIDraw d = new GUIDraw { Kind = kind, Rect = ScreenRect(r), Text = text, Texture = tex?.name, Clickable = clickable };
			draws.Add(d);
			return d;
		}
		// True when this frame's click falls inside the rect (in the current matrix and group) and no control before took it.
		static bool Hit(Rect r)
		{
			if (!click.HasValue || clickUsed || !enabled || !r.Contains(ToLocal(click.Value))) return false;
			clickUsed = true;
			if (Event.current != null) Event.current.type = EventType.Used;
			return true;
		}
		static Texture Bg(GUIStyle s) => s?.normal?.background;

		public static void Label(Rect r, string t) => Label(r, t, skin.label);
		/// <summary>
		/// The style argument is ignored and only a record is made, while Unity renders the label
		/// with that style's font, colors, padding and background.
		/// </summary>
		public static void Label(Rect r, string t, GUIStyle s) => Record("label", r, t, null);
		public static void Label(Rect r, Texture t) => Label(r, t, skin.label);
		public static void Label(Rect r, Texture t, GUIStyle s) => Record("label", r, null, t);
		public static void Label(Rect r, GUIContent c) => Label(r, c, skin.label);
		public static void Label(Rect r, GUIContent c, GUIStyle s) => Record("label", r, c?.text, c?.image);
		public static void DrawTexture(Rect r, Texture t) => Record("texture", r, null, t);
		/// <summary>
		/// The scale mode, alpha blending and aspect arguments are ignored in these overloads,
		/// whereas Unity uses them to fit and blend the texture inside the rect.
		/// </summary>
		public static void DrawTexture(Rect r, Texture t, ScaleMode m) => Record("texture", r, null, t);
		public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alpha) => Record("texture", r, null, t);
		public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alpha, float aspect) => Record("texture", r, null, t);

		public static bool Button(Rect r, string t) => Button(r, t, skin.button);
		/// <summary>
		/// Returns true only when this frame's scripted click lands inside the rect and no earlier
		/// control has taken it, rather than reacting to a real mouse press and release as Unity's
		/// button does.
		/// </summary>
		public static bool Button(Rect r, string t, GUIStyle s) { Record("button", r, t, Bg(s), true); return Hit(r); }
		public static bool Button(Rect r, Texture t) => Button(r, t, skin.button);
		public static bool Button(Rect r, Texture t, GUIStyle s) { Record("button", r, null, t ?? Bg(s), true); return Hit(r); }
		public static bool Button(Rect r, GUIContent c) => Button(r, c, skin.button);
		public static bool Button(Rect r, GUIContent c, GUIStyle s) { Record("button", r, c?.text, c?.image ?? Bg(s), true); return Hit(r); }

		// Typed text goes to the field last clicked, or to the first field drawn when none was clicked.
		static string Field(Rect r, string t, int max, string kind)
		{
			t ??= "";
			Rect sr = ScreenRect(r);
			if (Hit(r)) focusRect = sr;
			bool focused = focusRect.HasValue ? focusRect.Value == sr : textFields == 0;
			textFields++;
			if (focused && !string.IsNullOrEmpty(Input.typed) && !Input.typedUsed)
			{
				foreach (char ch in Input.typed) t = ch == '\b' ? (t.Length > 0 ? t.Substring(0, t.Length - 1) : t) : t + ch;
				if (max >= 0 && t.Length > max) t = t.Substring(0, max);
				Input.typedUsed = true; changed = true;
			}
			Record(kind, r, t, null, true);
			return t;
		}
		public static void EndGroup() { if (groups.Count > 0) offset = groups.Pop(); }
		/// <summary>
		/// Only shifts the content offset: nothing is clipped, no scrollbars are drawn and the
		/// scroll position comes back unchanged, while Unity clips the view to the rect and returns
		/// the scroll position as the user moved it.
		/// </summary>
		public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view) { groups.Push(offset); offset += r.position - scroll - view.position; return scroll; }
		/// <summary>
		/// The scrollbar-visibility and style arguments of these overloads are ignored.
		/// </summary>
		public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view, bool alwaysH, bool alwaysV) => BeginScrollView(r, scroll, view);
		public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view, GUIStyle h, GUIStyle v) => BeginScrollView(r, scroll, view);
		public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view, bool alwaysH, bool alwaysV, GUIStyle h, GUIStyle v) => BeginScrollView(r, scroll, view);
		public static void EndScrollView() => EndGroup();
		/// <summary>
		/// The handle argument is ignored.
		/// </summary>
		public static void EndScrollView(bool handle) => EndGroup();
	}

	internal static class FlipExt
	{
		// Screen (bottom-left origin) to GUI (top-left origin) and back.
		internal static Vector2 Flip(this Vector3 p) => new Vector2(p.x, Screen.height - p.y);
	}
}
