// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public partial class Object
	{
		static int nextId;
		internal bool destroyed;
		internal readonly int id = ++nextId;
		string objName = "";
		public virtual string name { get => objName; set => objName = value ?? ""; }
		public override string ToString() => name + " (" + GetType().FullName + ")";
		internal static bool Dead(Object o) => o is null || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b) { bool an = Dead(a), bn = Dead(b); return an || bn ? an == bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : o is null && Dead(this);
		public override int GetHashCode() => id;

		public static Object Instantiate(Object original) => World.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 pos, Quaternion rot) => World.Clone(original, pos, rot);
		public static T Instantiate<T>(T original) where T : Object => (T)World.Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 pos, Quaternion rot) where T : Object => (T)World.Clone(original, pos, rot);
		public static void Destroy(Object o) => World.Destroy(o, 0);
		public static void Destroy(Object o, float t) => World.Destroy(o, t);
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o as Component)?.gameObject;
			// Marks the root of the hierarchy, so a call on a child keeps the whole tree; Unity
			// honours DontDestroyOnLoad only for root objects or components on them, and warns
			// otherwise.
			if (g != null) g.transform.root.gameObject.keep = true;
		}
		public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type t)
		{
			if (typeof(GameObject).IsAssignableFrom(t)) return World.objects.Where(g => g.activeInHierarchy).ToArray();
			return World.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).Where(c => !c.destroyed && t.IsInstanceOfType(c)).ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool selfActive = true, keep;
		string objTag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			World.objects.Add(this);
		}
		// A prefab: a GameObject kept out of the scene, used as Instantiate's original.
		internal static GameObject Template(string name) { GameObject g = new GameObject(name); World.objects.Remove(g); return g; }
		public GameObject(string name, params Type[] types) : this(name) { foreach (Type t in types) AddComponent(t); }
		public string tag { get => objTag; set => objTag = value ?? "Untagged"; }
		public bool CompareTag(string t) => objTag == t;
		public GameObject gameObject => this;
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => !destroyed && selfActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool v) => World.ChangeActive(this, () => selfActive = v);
		public void SetActiveRecursively(bool v) => World.ChangeActive(this, () => { foreach (Transform t in transform.SelfAndDescendants()) t.gameObject.selfActive = v; });

		internal void Attach(Component c) { c.go = this; comps.Add(c); }
		public Component AddComponent(Type t)
		{
			// Unlike Unity, where required components are checked before the new one is attached,
			// here the component is attached first and the RequireComponent types it still lacks
			// are added after it, so they come later in GetComponents order.
			Component c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			foreach (RequireComponent r in t.GetCustomAttributes<RequireComponent>(true))
				foreach (Type rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (rt != null && GetComponent(rt) == null) AddComponent(rt);
			World.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string className) => World.GameType(className) is Type t ? AddComponent(t) : null;
		public Component GetComponent(Type t) => comps.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(string t) => comps.FirstOrDefault(c => !c.destroyed && c.GetType().Name == t);
		public Component[] GetComponents(Type t) => comps.Where(c => !c.destroyed && t.IsInstanceOfType(c)).ToArray();
		public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) =>
			transform.SelfAndDescendants().Select(x => x.gameObject).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents(t)).ToArray();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();

		public void SendMessage(string m) => SendMessage(m, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string m, object v) => SendMessage(m, v, SendMessageOptions.RequireReceiver);
		public void SendMessage(string m, SendMessageOptions o) => SendMessage(m, null, o);
		public void SendMessage(string m, object v, SendMessageOptions o)
		{
			bool got = false;
			foreach (Component c in comps.ToArray()) if (c is MonoBehaviour && !c.destroyed) got |= World.Call(c, m, v);
			if (!got && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + m + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string path) => World.Find(path);
		public static GameObject[] FindGameObjectsWithTag(string tag) => World.objects.Where(g => g.activeInHierarchy && g.objTag == tag).ToArray();

		/// <summary>
		/// The animation, audio and rigidbody shortcuts, and renderer through a MeshRenderer, add
		/// the component when it is missing and the object is not destroyed; Unity's shortcut
		/// properties only look the component up and give null when there is none.
		/// </summary>
		internal T Shortcut<T>(bool create) where T : Component => GetComponent<T>() ?? (create && !destroyed ? AddComponent<T>() : null);
		public Renderer renderer => GetComponent<Renderer>() ?? Shortcut<MeshRenderer>(true);
		public Camera camera => GetComponent<Camera>();
		public Animation animation => Shortcut<Animation>(true);
		public AudioSource audio => Shortcut<AudioSource>(true);
		public Rigidbody rigidbody => Shortcut<Rigidbody>(true);
		public Collider collider => GetComponent<Collider>();
	}

	public partial class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go?.name; set { if (go != null) go.name = value; } }
		public string tag { get => go.tag; set => go.tag = value; }
		public bool CompareTag(string t) => go.CompareTag(t);
		public Component GetComponent(Type t) => go.GetComponent(t);
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(string t) => go.GetComponent(t);
		public Component[] GetComponents(Type t) => go.GetComponents(t);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public Component[] GetComponentsInChildren(Type t, bool inactive = false) => go.GetComponentsInChildren(t, inactive);
		public T[] GetComponentsInChildren<T>(bool inactive = false) => go.GetComponentsInChildren<T>(inactive);
		public void SendMessage(string m) => go.SendMessage(m);
		public void SendMessage(string m, object v) => go.SendMessage(m, v);
		public void SendMessage(string m, object v, SendMessageOptions o) => go.SendMessage(m, v, o);
		public void SendMessage(string m, SendMessageOptions o) => go.SendMessage(m, o);
		public bool active { get => go.activeInHierarchy; set => go.SetActive(value); }
		public Renderer renderer => go.renderer;
		public Camera camera => go.camera;
		public Animation animation => go.animation;
		public AudioSource audio => go.audio;
		public Rigidbody rigidbody => go.rigidbody;
		public Collider collider => go.collider;
	}

	public partial class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> kids = new List<Transform>();
		public Vector3 localPosition = Vector3.zero, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent { get => parentT; set => SetParent(value); }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool keepWorld)
		{
			if (ReferenceEquals(p, parentT)) return;
			Vector3 pos = position; Quaternion rot = rotation;
			World.ChangeActive(go, () => { parentT?.kids.Remove(this); parentT = p; p?.kids.Add(this); });
			if (keepWorld) { position = pos; rotation = rot; }
		}
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public Transform GetChild(int i) => kids.Where(k => !k.destroyed).ElementAt(i);
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.kids.FirstOrDefault(k => !k.destroyed && k.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);
		public IEnumerator GetEnumerator() => kids.Where(k => !k.destroyed).ToList().GetEnumerator();
		internal IEnumerable<Transform> SelfAndDescendants() { yield return this; foreach (Transform k in kids.ToArray()) foreach (Transform d in k.SelfAndDescendants()) yield return d; }

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
			set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
		public Vector3 InverseTransformPoint(Vector3 p) { Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position); return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z); }
		public void Rotate(Vector3 e) => Rotate(e, Space.Self);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
		public void Rotate(float x, float y, float z, Space s) => Rotate(new Vector3(x, y, z), s);
		public void Rotate(Vector3 e, Space s)
		{
			Quaternion q = Quaternion.Euler(e);
			if (s == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
		}
		public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
		public void Rotate(Vector3 axis, float angle, Space s) { if (s == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis); else rotation = Quaternion.AngleAxis(angle, axis) * rotation; }
		public void LookAt(Transform t) => LookAt(t.position, Vector3.up);
		public void LookAt(Transform t, Vector3 up) => LookAt(t.position, up);
		public void LookAt(Vector3 p) => LookAt(p, Vector3.up);
		public void LookAt(Vector3 p, Vector3 up) { Vector3 d = p - position; if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, up); }
	}

	public partial class Behaviour : Component
	{
		internal bool on = true, awoken, started;
		public bool enabled
		{
			get => on;
			set { if (on == value) return; on = value; if (awoken && go != null && go.activeInHierarchy) World.Call(this, value ? "OnEnable" : "OnDisable"); }
		}
		public bool isActiveAndEnabled => on && go != null && go.activeInHierarchy;
	}

	public partial class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string method) => StartCoroutine(method, null);
		public Coroutine StartCoroutine(string method, object arg)
		{
			MethodInfo m = World.Method(GetType(), method, arg == null ? 0 : 1);
			if (m == null) { Debug.LogError("Coroutine '" + method + "' couldn't be started!"); return null; }
			return World.StartCoroutine(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }), method);
		}
		public void Invoke(string method, float time) => World.invokes.Add(new World.Invocation { owner = this, method = method, at = Time.time + time, rate = -1 });
	}

	public partial class YieldInstruction { }
	public sealed partial class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner; internal IEnumerator routine; internal string method; internal object wait; internal bool stopped, done;
	}
	public sealed partial class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
	public sealed partial class WaitForEndOfFrame : YieldInstruction { }
	public partial class AsyncOperation : YieldInstruction { public bool isDone => true; public float progress => 1; }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed partial class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type t) { m_Type0 = t; }
		public RequireComponent(Type t, Type t1) { m_Type0 = t; m_Type1 = t1; }
		public RequireComponent(Type t, Type t1, Type t2) { m_Type0 = t; m_Type1 = t1; m_Type2 = t2; }
	}
	public sealed partial class NotConvertedAttribute : Attribute { }
	public sealed partial class NotRenamedAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
	public sealed partial class AndroidJavaStandInAttribute : Attribute { public string ClassName; public AndroidJavaStandInAttribute(string className) { ClassName = className; } }
}
