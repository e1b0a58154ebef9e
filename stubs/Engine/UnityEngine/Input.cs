// Stand-in for Unity's Input and the phone keyboard: answers from the player's scripted clicks, swipes, keys and typing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public partial struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static partial class Input
	{
		sealed class Gesture { internal Vector2[] pts; internal KeyCode key; internal int step; }
		static readonly Queue<Gesture> queue = new Queue<Gesture>();
		static Gesture cur;
		internal static bool held, down, up, typedUsed;
		internal static string typed = "";
		static Vector3 mouse;
		static Touch[] touchList = new Touch[0];
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		// Points are GUI coordinates (top-left origin); a single point is a click.
		internal static void Queue(Vector2[] pts, KeyCode? key) => queue.Enqueue(new Gesture { pts = pts, key = key ?? KeyCode.None });
		internal static bool Busy => cur != null || queue.Count > 0;
		internal static void Reset() { queue.Clear(); cur = null; held = down = up = false; typed = ""; keysHeld.Clear(); keysDown.Clear(); keysUp.Clear(); touchList = new Touch[0]; mouse = Vector3.zero; }

		internal static void BeginFrame()
		{
			down = up = false; keysDown.Clear(); keysUp.Clear(); touchList = new Touch[0]; GUI.click = null;
			if (cur == null && queue.Count > 0) cur = queue.Dequeue();
			if (cur == null) return;
			if (cur.pts == null)
			{
				if (cur.step++ == 0) { keysHeld.Add(cur.key); keysDown.Add(cur.key); if (cur.key == KeyCode.Return || cur.key == KeyCode.Escape) TouchScreenKeyboard.Close(); }
				else { keysHeld.Remove(cur.key); keysUp.Add(cur.key); cur = null; }
				return;
			}
			int n = cur.pts.Length, s = cur.step++;
			Vector2 p = cur.pts[Math.Min(s, n - 1)], prev = cur.pts[Math.Max(0, Math.Min(s, n - 1) - 1)];
			Vector3 screen = new Vector3(p.x, Screen.height - p.y, 0);
			TouchPhase ph;
			if (s == 0) { down = held = true; ph = TouchPhase.Began; if (n == 1) GUI.click = p; }
			else if (s < n) ph = TouchPhase.Moved;
			else { held = false; up = true; ph = TouchPhase.Ended; cur = null; }
			mouse = screen;
			touchList = new[] { new Touch { fingerId = 0, position = screen, deltaPosition = new Vector2(p.x - prev.x, prev.y - p.y), deltaTime = Time.FrameTime, tapCount = 1, phase = ph } };
		}
		internal static void EndFrame() { typed = ""; typedUsed = false; }

		public static Vector3 mousePosition => mouse;
		/// <summary>
		/// Only button 0 ever reports a press, while Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int b) => b == 0 && held;
		public static bool GetMouseButtonDown(int b) => b == 0 && down;
		public static bool GetMouseButtonUp(int b) => b == 0 && up;
		public static int touchCount => touchList.Length;
		public static Touch[] touches => (Touch[])touchList.Clone();
		public static Touch GetTouch(int i) => touchList[i];
		public static bool anyKey => held || keysHeld.Count > 0;
		public static bool GetKey(KeyCode k) => keysHeld.Contains(k);
		public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);
		public static bool GetKeyUp(KeyCode k) => keysUp.Contains(k);
		static KeyCode Code(string n) => Enum.TryParse(n.Replace(" ", ""), true, out KeyCode k) ? k : KeyCode.None;
		/// <summary>
		/// An unknown key name gives KeyCode.None and so false here, where Unity throws an
		/// ArgumentException.
		/// </summary>
		public static bool GetKey(string n) => GetKey(Code(n));
		public static bool GetKeyDown(string n) => GetKeyDown(Code(n));
		public static bool GetKeyUp(string n) => GetKeyUp(Code(n));
		// The phone lies still in landscape: gravity only.
		public static Vector3 acceleration => new Vector3(0, 0, -1);
	}

	public partial class TouchScreenKeyboard
	{
		static TouchScreenKeyboard open;
		public string text { get; set; }
		public bool active { get; set; } = true;
		public bool done { get; private set; }
		public static bool visible => open != null && open.active && !open.done;
		public static TouchScreenKeyboard Open(string text) => Open(text, TouchScreenKeyboardType.Default);
		/// <summary>
		/// The keyboard type and all the option arguments are ignored in this stub.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType t, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string placeholder = "")
			=> open = new TouchScreenKeyboard { text = text ?? "" };
		internal static void Typed(string s)
		{
			if (!visible) return;
			foreach (char ch in s) open.text = ch == '\b' ? (open.text.Length > 0 ? open.text.Substring(0, open.text.Length - 1) : "") : open.text + ch;
		}
		internal static void Close() { if (open != null) open.done = true; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32, Exclaim = 33, Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter = 271,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2, JoystickButton0 = 330
	}
}
