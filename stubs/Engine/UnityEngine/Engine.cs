// Stand-in for Unity's player loop: scene objects, messages by reflection, coroutines, invokes, triggers, level loading; EngineHost drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		/// <summary>
		/// A host-driven frame loop over one shared object list. EngineHost.Frame advances time,
		/// runs fixed steps with rigidbodies and triggers, sends Update and LateUpdate, steps
		/// invokes and coroutines, flushes deferred destroys, and then loads any level requested
		/// during the frame. Script messages are found by reflection and cached by type, name and
		/// argument count.
		/// </summary>
		public static Func<string, bool> SceneBuilder;
		// The size of the missing art at a resource path (null: the engine's default), set by the host.
		public static Func<string, int?> ArtSize;
		public static Action<string> Out = Console.WriteLine;
		public static IReadOnlyList<GUIDraw> Draws => GUI.lastDraws;
		public static void Log(string line) => Out?.Invoke(line);
		public static IReadOnlyDictionary<string, object> Prefs => PlayerPrefs.All;
		// True while a queued click, swipe or key press is still being played.
		public static bool InputPending => Input.Busy;

		// Unloads everything not kept, builds the named scene with the player's table and wakes it.
		public static void LoadScene(string name)
		{
			World.pendingLevel = null;
			foreach (GameObject g in World.objects.ToArray()) if (!g.destroyed && g.transform.parentT == null && !g.keep) World.DestroyNow(g);
			Application.level = name;
			Application.levelIndex = Array.IndexOf(Application.levels, name);
			Time.levelStart = Time.time;
			Log("scene: " + name);
			World.suspend++;
			bool known;
			try { known = SceneBuilder != null && SceneBuilder(name); }
			catch (Exception e) { known = true; Debug.LogException(e); }
			finally { World.suspend--; }
			if (!known) Log("empty scene: " + name + " (screen not in this code)");
			World.WakeAll();
		}

		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			World.RunStarts();
			World.FixedStep();
			World.ForEach("Update");
			World.RunInvokes();
			World.RunCoroutines(false);
			World.FlushDestroys();
			World.RunStarts();
			World.ForEach("LateUpdate");
			World.FlushDestroys();
			World.Render();
			GUI.RunOnGUI();
			World.RunCoroutines(true);
			World.FlushDestroys();
			Input.EndFrame();
			if (World.pendingLevel != null) LoadScene(World.pendingLevel);
		}

		public static void Click(float x, float y) => Input.Queue(new[] { new Vector2(x, y) }, null);
		public static void Swipe(float x1, float y1, float x2, float y2)
		{
			var pts = new List<Vector2>();
			for (int i = 0; i <= 6; i++) pts.Add(Vector2.Lerp(new Vector2(x1, y1), new Vector2(x2, y2), i / 6f));
			Input.Queue(pts.ToArray(), null);
		}
		public static void Key(string name) => Input.Queue(null, (KeyCode)Enum.Parse(typeof(KeyCode), name, true));
		public static void Type(string text) { Input.typed += text; TouchScreenKeyboard.Typed(text); }

		// For tests: destroys every object and clears the engine's statics.
		public static void Reset()
		{
			foreach (GameObject g in World.objects.ToArray()) if (g.transform.parentT == null) World.DestroyNow(g);
			World.objects.Clear(); World.coroutines.Clear(); World.invokes.Clear(); World.delayed.Clear(); World.pendingDestroy.Clear(); World.touching.Clear();
			World.pendingLevel = null; Application.level = ""; Application.levelIndex = -1; Application.quit = false;
			Time.Reset(); Input.Reset(); TouchScreenKeyboard.Close(); Debug.told.Clear(); GUI.Reset(); PlayerPrefs.Reset(); Resources.cache.Clear(); Camera.current = null;
			Application.openedUrls.Clear(); Application.screenshots.Clear(); AudioSource.played.Clear(); Animation.played.Clear(); World.fixedClock = 0;
		}
	}

	internal static class World
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int suspend;
		internal static string pendingLevel;

		internal static IEnumerable<Behaviour> Live() => objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.ToArray()).OfType<Behaviour>();

		internal static void Added(Component c)
		{
			if (suspend == 0 && c is Behaviour b && c.go.activeInHierarchy) Awake(b);
		}
		static void Awake(Behaviour b)
		{
			if (b.awoken || b.destroyed) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.on && !b.destroyed && b.go.activeInHierarchy) Call(b, "OnEnable");
		}
		internal static void WakeAll() { foreach (Behaviour b in Live().ToArray()) if (!b.destroyed && b.go.activeInHierarchy) Awake(b); }

		internal static void ChangeActive(GameObject g, Action change)
		{
			var before = g.transform.SelfAndDescendants().Select(t => (t.gameObject, t.gameObject.activeInHierarchy)).ToList();
			change();
			if (suspend > 0) return;
			foreach (var (o, was) in before)
			{
				bool now = o.activeInHierarchy;
				if (was == now) continue;
				foreach (Behaviour b in o.comps.OfType<Behaviour>().ToArray())
				{
					if (now) { if (!b.awoken) Awake(b); else if (b.on) Call(b, "OnEnable"); }
					else if (b.awoken && b.on) { Call(b, "OnDisable"); StopCoroutines(b as MonoBehaviour, null, null); }
				}
			}
		}

		internal static GameObject Find(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in objects)
			{
				if (!g.activeInHierarchy || g.name != parts[^1]) continue;
				Transform t = g.transform; int i = parts.Length - 1;
				while (i > 0 && t.parentT != null && t.parentT.name == parts[i - 1]) { t = t.parentT; i--; }
				if (i == 0 && (!rooted || t.parentT == null)) return g;
			}
			return null;
		}

		internal static Type GameType(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().Select(a => { try { return a.GetType(name); } catch { return null; } }).FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));

		// ---- messages ----
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo Method(Type t, string name, int argc)
		{
			if (methods.TryGetValue((t, name, argc), out MethodInfo m)) return m;
			for (Type k = t; k != null && m == null; k = k.BaseType)
			{
				var all = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name && !x.IsGenericMethodDefinition).ToArray();
				m = all.FirstOrDefault(x => x.GetParameters().Length == argc) ?? all.FirstOrDefault(x => x.GetParameters().Length == 0);
			}
			return methods[(t, name, argc)] = m;
		}
		internal static bool Call(Component c, string name, object arg = null) => Call(c, name, arg, arg != null ? 1 : 0);
		internal static bool Call(Component c, string name, object arg, int argc)
		{
			MethodInfo m = Method(c.GetType(), name, argc);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, name);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return true;
		}
		internal static void ForEach(string message)
		{
			foreach (Behaviour b in Live().ToArray())
				if (b is MonoBehaviour && b.on && b.started && !b.destroyed && b.go.activeInHierarchy) Call(b, message);
		}
		// The scripts on the cameras' objects get OnPreRender before the (unrendered) frame and OnPostRender after it.
		internal static void Render()
		{
			Behaviour[] onCameras = Live().Where(b => b is MonoBehaviour && b.on && b.started && !b.destroyed && b.go.GetComponent<Camera>() != null).ToArray();
			foreach (Behaviour b in onCameras) Call(b, "OnPreRender");
			foreach (Behaviour b in onCameras) Call(b, "OnPostRender");
		}
		internal static void RunStarts()
		{
			foreach (Behaviour b in Live().ToArray())
				if (b.awoken && !b.started && b.on && !b.destroyed && b.go.activeInHierarchy) { b.started = true; Call(b, "Start"); }
		}
		internal static void Broadcast(string message, object arg = null)
		{
			foreach (Behaviour b in Live().ToArray()) if (b is MonoBehaviour && !b.destroyed) Call(b, message, arg);
		}

		// ---- physics: fixed steps and trigger overlaps ----
		internal static float fixedClock;
		internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static void FixedStep()
		{
			float dt = Time.deltaTime;
			Time.inFixed = true;
			for (fixedClock += dt; fixedClock >= Time.fixedDeltaTime; fixedClock -= Time.fixedDeltaTime)
			{
				ForEach("FixedUpdate");
				foreach (Rigidbody r in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<Rigidbody>()).ToArray()) r.Step(Time.fixedDeltaTime);
				Triggers();
			}
			Time.inFixed = false;
		}
		static void Triggers()
		{
			Collider[] cs = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length; j++)
					if ((cs[i].isTrigger || cs[j].isTrigger) && !ReferenceEquals(cs[i].go, cs[j].go) && cs[i].Overlaps(cs[j])) now.Add((cs[i], cs[j]));
			foreach (var p in now) Touch(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in touching.ToArray()) if (!now.Contains(p)) Touch(p, "OnTriggerExit");
			touching.Clear(); touching.UnionWith(now);
		}
		static void Touch((Collider a, Collider b) p, string msg)
		{
			// Disabled scripts are skipped, unlike Unity, which also sends trigger messages to
			// disabled MonoBehaviours.
			foreach (MonoBehaviour m in p.a.go.comps.OfType<MonoBehaviour>().ToArray()) if (m.on) Call(m, msg, p.b, 1);
			foreach (MonoBehaviour m in p.b.go.comps.OfType<MonoBehaviour>().ToArray()) if (m.on) Call(m, msg, p.a, 1);
		}

		// ---- coroutines and invokes ----
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			if (Step(c)) coroutines.Add(c);
			return c;
		}
		// Runs the routine to its next yield; false when it has ended.
		static bool Step(Coroutine c)
		{
			try
			{
				if (c.stopped || Object.Dead(c.owner) || !c.routine.MoveNext()) { c.done = true; return false; }
			}
			catch (Exception e) { Debug.LogException(e); c.done = true; return false; }
			object w = c.routine.Current;
			if (w is WaitForSeconds s) w = Time.time + s.seconds;
			else if (w is IEnumerator nested) w = StartCoroutine(c.owner, nested, null);
			c.wait = w;
			return true;
		}
		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.stopped || Object.Dead(c.owner) || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				object w = c.wait;
				bool ready = w switch
				{
					WaitForEndOfFrame _ => endOfFrame,
					float t => !endOfFrame && Time.time >= t,
					WWW www => !endOfFrame && www.isDone,
					Coroutine sub => !endOfFrame && sub.done,
					AsyncOperation op => !endOfFrame && op.isDone,
					_ => !endOfFrame
				};
				if (ready && !Step(c)) c.done = true;
			}
			coroutines.RemoveAll(c => c.done);
		}
		internal static void StopCoroutines(MonoBehaviour owner, string method, IEnumerator routine)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner) && (method == null || c.method == method) && (routine == null || ReferenceEquals(c.routine, routine))) c.stopped = true;
		}

		internal class Invocation { internal MonoBehaviour owner; internal string method; internal float at, rate; }
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (Object.Dead(i.owner)) { invokes.Remove(i); continue; }
				if (Time.time < i.at || !i.owner.go.activeInHierarchy) continue;
				if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
				if (Method(i.owner.GetType(), i.method, 0) == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Call(i.owner, i.method);
			}
		}

		// ---- destroy ----
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<(Object, float)> delayed = new List<(Object, float)>();
		internal static void Destroy(Object o, float t)
		{
			if (Object.Dead(o)) return;
			if (t > 0) delayed.Add((o, Time.time + t)); else pendingDestroy.Add(o);
		}
		internal static void FlushDestroys()
		{
			foreach (var d in delayed.ToArray()) if (Time.time >= d.Item2) { delayed.Remove(d); pendingDestroy.Add(d.Item1); }
			while (pendingDestroy.Count > 0) { Object o = pendingDestroy[0]; pendingDestroy.RemoveAt(0); DestroyNow(o); }
		}
		internal static void DestroyNow(Object o)
		{
			if (Object.Dead(o)) return;
			// A Transform stands for its whole game object here, unlike Unity, which refuses to
			// destroy a Transform.
			if (o is Transform tr) o = tr.go;
			if (o is GameObject g)
			{
				foreach (Transform t in g.transform.SelfAndDescendants().Reverse().ToArray())
				{
					GameObject x = t.gameObject;
					bool act = x.activeInHierarchy;
					foreach (Component c in x.comps.ToArray()) Kill(c, act);
					x.destroyed = true;
					objects.Remove(x);
				}
				g.transform.parentT?.kids.Remove(g.transform);
			}
			else if (o is Component c) { Kill(c, c.go.activeInHierarchy); c.go.comps.Remove(c); }
			else o.destroyed = true;
		}
		static void Kill(Component c, bool active)
		{
			if (c.destroyed) return;
			if (c is Behaviour b && b.awoken)
			{
				if (active && b.on) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			c.destroyed = true;
			invokes.RemoveAll(i => ReferenceEquals(i.owner, c));
		}

		// ---- Instantiate: deep copy of the object tree, references inside it remapped ----
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null) return CloneAsset(original);
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			suspend++;
			GameObject copy;
			try
			{
				copy = CloneTree(src, null, map);
				copy.name = src.name + "(Clone)";
				foreach (var kv in map) if (kv.Key is Component from && !(from is Transform)) CopyFields(from, (Component)kv.Value, map);
			}
			finally { suspend--; }
			if (pos.HasValue) copy.transform.position = pos.Value;
			if (rot.HasValue) copy.transform.rotation = rot.Value;
			if (suspend == 0) foreach (Transform t in copy.transform.SelfAndDescendants().ToArray()) if (t.gameObject.activeInHierarchy) foreach (Behaviour b in t.gameObject.comps.OfType<Behaviour>().ToArray()) Awake(b);
			return original is GameObject ? copy : (Object)map[original];
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			g.selfActive = src.selfActive;
			map[src] = g; map[src.transform] = g.transform;
			Transform t = g.transform;
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			if (parent != null) { t.parentT = parent; parent.kids.Add(t); }
			foreach (Component c in src.comps)
				if (!(c is Transform) && !c.destroyed)
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					g.Attach(n);
					if (c is Behaviour b) ((Behaviour)n).on = b.on;
					map[c] = n;
				}
			foreach (Transform k in src.transform.kids) if (!k.destroyed) CloneTree(k.gameObject, t, map);
			return g;
		}
		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
		/// <summary>
		/// Copies every instance field declared below the engine base classes, private and
		/// unserialized ones included, unlike Unity, which copies only serialized fields.
		/// </summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type k = from.GetType(); k != null && !engineBases.Contains(k); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly || !f.FieldType.IsClass) f.SetValue(to, Remap(f.GetValue(from), map));
		}
		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out object m)) return m;
			if (v is Array a && !a.GetType().GetElementType().IsPrimitive)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (v is Array p) return p.Clone();
			return v;
		}
		static Object CloneAsset(Object o)
		{
			Object n = (Object)Activator.CreateInstance(o.GetType(), true);
			for (Type k = o.GetType(); k != null && k != typeof(object); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.Name != "id" && !f.IsLiteral) { try { f.SetValue(n, f.GetValue(o) is Array a ? a.Clone() : f.GetValue(o)); } catch (FieldAccessException) { } }
			n.name = o.name + "(Clone)";
			return n;
		}
	}
}
