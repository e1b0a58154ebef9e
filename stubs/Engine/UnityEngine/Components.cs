// Stand-in for Unity's built-in components: renderers, Camera, audio, legacy Animation, colliders, Rigidbody, Physics, particles, GL, GUITexture.
// Nothing is drawn or heard: plays, states and values are recorded; colliders and raycasts are real geometry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Built-in components that keep state instead of producing output. Camera converts between
	/// world, viewport and screen points using its transform and the Screen size. Physics gathers
	/// the enabled colliders on active objects and tests a ray against each one. Collider.Overlaps
	/// supplies the shape tests that the engine's trigger pass uses.
	/// </summary>
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum ForceMode { Force, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public partial class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;
		public Material material { get => mat ??= new Material((Shader)null) { name = name + " (Instance)" }; set => mat = value; }
		/// <summary>
		/// Spans the transform's position and lossy scale, not a mesh, unlike Unity, whose renderer
		/// bounds come from the mesh.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}
	public partial class MeshRenderer : Renderer { }
	public partial class SkinnedMeshRenderer : Renderer { }

	public partial class Camera : Behaviour
	{
		public static Camera current;
		public static Camera main => World.objects.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
		public float fieldOfView { get; set; } = 60;
		public float nearClipPlane { get; set; } = 0.3f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5;
		public float depth { get; set; }
		public Color backgroundColor { get; set; }
		public RenderTexture targetTexture { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Rect pixelRect { get => new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); set => rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		public int pixelWidth => targetTexture != null ? targetTexture.width : (int)(rect.width * Screen.width);
		public int pixelHeight => targetTexture != null ? targetTexture.height : (int)(rect.height * Screen.height);
		/// <summary>
		/// Setting aspect is ignored, unlike Unity, where a set value overrides the ratio of
		/// pixelWidth to pixelHeight.
		/// </summary>
		public float aspect { get => (float)pixelWidth / Math.Max(1, pixelHeight); set { } }
		public int renders;
		public void Render() { renders++; }
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (orthographic) return new Vector3(0.5f + l.x / (2 * orthographicSize * aspect), 0.5f + l.y / (2 * orthographicSize), l.z);
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
			return new Vector3(0.5f + l.x / (z * t * aspect) * 0.5f, 0.5f + l.y / (z * t) * 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float t = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
			Vector3 l = new Vector3((v.x - 0.5f) * 2 * t * aspect, (v.y - 0.5f) * 2 * t, v.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(pixelRect.x + v.x * pixelWidth, pixelRect.y + v.y * pixelHeight, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3((s.x - pixelRect.x) / pixelWidth, (s.y - pixelRect.y) / pixelHeight, s.z);
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 v = ScreenToViewportPoint(s);
			if (orthographic) { Vector3 o = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)); return new Ray(o, transform.forward); }
			return new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, 1)) - transform.position);
		}
	}

	public partial class AudioSource : Behaviour
	{
		public static readonly List<string> played = new List<string>();
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float time { get; set; }
		float until = -1;
		public bool isPlaying => until >= 0 && (loop || Time.time < until);
		void Record(AudioClip c) { played.Add(c?.name ?? name); if (played.Count > 200) played.RemoveAt(0); }
		public void Play() { Record(clip); until = Time.time + (clip?.length ?? 1); }
		/// <summary>
		/// The delay is ignored and the clip starts at once, unlike Unity.
		/// </summary>
		public void Play(ulong delay) => Play();
		public void PlayOneShot(AudioClip c) => Record(c);
		public void PlayOneShot(AudioClip c, float v) => Record(c);
		public void Stop() => until = -1;
		/// <summary>
		/// Same as Stop here, unlike Unity, where Pause keeps the play position so playback can
		/// resume.
		/// </summary>
		public void Pause() => until = -1;
	}
	public partial class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1;
		public static bool pause { get; set; }
	}

	public partial class AnimationClip : Object { public float length { get; set; } = 1; public WrapMode wrapMode { get; set; } }
	public partial class AnimationState
	{
		internal float started = -1;
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public int layer { get; set; }
		public float speed { get; set; } = 1;
		public float length => clip?.length ?? 1;
		float t;
		public float time { get => started >= 0 ? (Time.time - started) * speed : t; set { t = value; if (started >= 0) started = Time.time - value / (speed == 0 ? 1 : speed); } }
		internal bool Playing(WrapMode def) => enabled && started >= 0 && ((wrapMode == WrapMode.Default ? def : wrapMode) is WrapMode.Loop or WrapMode.PingPong or WrapMode.ClampForever || time < length);
	}
	// Legacy Animation: any clip name answers a state; plays are recorded.
	public partial class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public static readonly List<string> played = new List<string>();
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationState this[string n]
		{
			get
			{
				if (n == null) return null;
				if (!states.TryGetValue(n, out AnimationState s)) states[n] = s = new AnimationState { name = n, clip = new AnimationClip { name = n } };
				return s;
			}
		}
		public void AddClip(AnimationClip c, string n) => this[n].clip = c;
		public void AddClip(AnimationClip c, string n, int first, int last) => AddClip(c, n);
		public IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();
		public bool isPlaying => states.Values.Any(s => s.Playing(wrapMode));
		public bool IsPlaying(string n) => states.TryGetValue(n, out AnimationState s) && s.Playing(wrapMode);
		string Default => clip?.name ?? states.Keys.FirstOrDefault() ?? "default";
		public bool Play() => Play(Default);
		public bool Play(PlayMode m) => Play(Default);
		public bool Play(string n) => Play(n, PlayMode.StopSameLayer);
		public bool Play(string n, PlayMode m)
		{
			AnimationState s = this[n];
			foreach (AnimationState o in states.Values) if (o != s && (m == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
			s.enabled = true; s.weight = 1; s.started = Time.time;
			played.Add(name + ":" + n); if (played.Count > 200) played.RemoveAt(0);
			return true;
		}
		/// <summary>
		/// No blending: the clip plays at once at full weight, unlike Unity's fade over time.
		/// </summary>
		public void CrossFade(string n) => Play(n);
		public void CrossFade(string n, float fade) => Play(n);
		public void CrossFade(string n, float fade, PlayMode m) => Play(n, m);
		public AnimationState CrossFadeQueued(string n) => CrossFadeQueued(n, 0.3f, QueueMode.CompleteOthers);
		public AnimationState CrossFadeQueued(string n, float fade) => CrossFadeQueued(n, fade, QueueMode.CompleteOthers);
		/// <summary>
		/// Plays at once instead of waiting for the other clips to finish, as Unity does.
		/// </summary>
		public AnimationState CrossFadeQueued(string n, float fade, QueueMode q) { Play(n); return this[n]; }
		public AnimationState CrossFadeQueued(string n, float fade, QueueMode q, PlayMode m) { Play(n, m); return this[n]; }
		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.started = -1; } }
		public void Stop(string n) { if (states.TryGetValue(n, out AnimationState s)) { s.enabled = false; s.started = -1; } }
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0; }
		public void Rewind(string n) => this[n].time = 0;
	}

	public partial class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
		// Segment a-b with radius r (spheres and capsules), or a world box.
		internal virtual (Vector3 a, Vector3 b, float r) Capsule => (transform.position, transform.position, 0);
		internal virtual bool IsBox => false;
		internal Bounds box => IsBox ? ((BoxCollider)this).WorldBounds : new Bounds((Capsule.a + Capsule.b) / 2, Vector3.Max(Capsule.a, Capsule.b) - Vector3.Min(Capsule.a, Capsule.b) + Vector3.one * 2 * Capsule.r);
		public Bounds bounds => box;
		internal bool Overlaps(Collider o)
		{
			if (IsBox && o.IsBox) return box.Intersects(o.box);
			if (IsBox || o.IsBox)
			{
				Collider b = IsBox ? this : o, c = IsBox ? o : this;
				var (a1, b1, r1) = c.Capsule; Bounds bx = b.box;
				// Tests only 9 evenly spaced points along the segment against the box, unlike
				// Unity's exact shape test.
				for (int i = 0; i <= 8; i++) { Vector3 p = Vector3.Lerp(a1, b1, i / 8f); if ((Vector3.Min(Vector3.Max(p, bx.min), bx.max) - p).sqrMagnitude <= r1 * r1) return true; }
				return false;
			}
			var (a, bb, r) = Capsule; var (c2, d2, r2) = o.Capsule;
			return SegDist(a, bb, c2, d2) <= r + r2;
		}
		/// <summary>
		/// Approximates the distance between segments from 9 samples on each one, unlike Unity's
		/// exact capsule test.
		/// </summary>
		static float SegDist(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2)
		{
			float best = float.MaxValue;
			for (int i = 0; i <= 8; i++) { Vector3 p = Vector3.Lerp(p1, q1, i / 8f); best = Math.Min(best, (ClosestOnSeg(p, p2, q2) - p).magnitude); }
			for (int i = 0; i <= 8; i++) { Vector3 p = Vector3.Lerp(p2, q2, i / 8f); best = Math.Min(best, (ClosestOnSeg(p, p1, q1) - p).magnitude); }
			return best;
		}
		internal static Vector3 ClosestOnSeg(Vector3 p, Vector3 a, Vector3 b) { Vector3 ab = b - a; float l = ab.sqrMagnitude; return l < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / l); }
		public bool Raycast(Ray ray, out RaycastHit hit, float dist) => Physics.Hit(this, ray, dist, out hit);
	}
	public partial class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override (Vector3, Vector3, float) Capsule { get { Vector3 s = transform.lossyScale, c = transform.TransformPoint(center); return (c, c, radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
	}
	public partial class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override bool IsBox => true;
		/// <summary>
		/// The axis-aligned world box around the 8 transformed corners, so a rotated box collider
		/// grows, unlike Unity's oriented box.
		/// </summary>
		internal Bounds WorldBounds
		{
			get
			{
				Vector3 mn = Vector3.one * float.MaxValue, mx = -mn;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
					mn = Vector3.Min(mn, p); mx = Vector3.Max(mx, p);
				}
				return new Bounds((mn + mx) / 2, mx - mn);
			}
		}
		internal override (Vector3, Vector3, float) Capsule => (WorldBounds.center, WorldBounds.center, 0);
	}

	public partial class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass { get; set; } = 1;
		public float drag { get; set; }
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		public void AddForce(Vector3 f) => AddForce(f, ForceMode.Force);
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		public void AddForce(Vector3 f, ForceMode m) => velocity += m switch { ForceMode.Impulse => f / mass, ForceMode.VelocityChange => f, ForceMode.Acceleration => f * Time.fixedDeltaTime, _ => f / mass * Time.fixedDeltaTime };
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		/// <summary>
		/// Integrates velocity and position only, and no contacts or collisions are resolved,
		/// unlike Unity's rigidbodies.
		/// </summary>
		internal void Step(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity *= Mathf.Clamp01(1 - drag * dt);
			transform.position += velocity * dt;
			if (!freezeRotation && angularVelocity.sqrMagnitude > 0) transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public partial struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider?.transform;
		public Rigidbody rigidbody => collider?.attachedRigidbody;
	}

	public static partial class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		static IEnumerable<Collider> All => World.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);
		internal static bool Hit(Collider c, Ray ray, float max, out RaycastHit hit)
		{
			hit = default;
			float t;
			if (c.IsBox)
			{
				Bounds b = c.box; float t0 = 0, t1 = max;
				for (int i = 0; i < 3; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if (Math.Abs(d) < 1e-9f) { if (o < b.min[i] || o > b.max[i]) return false; continue; }
					float a = (b.min[i] - o) / d, e = (b.max[i] - o) / d;
					if (a > e) (a, e) = (e, a);
					t0 = Math.Max(t0, a); t1 = Math.Min(t1, e);
					if (t0 > t1) return false;
				}
				t = t0;
			}
			else
			{
				var (a, bb, r) = c.Capsule;
				Vector3 center = Collider.ClosestOnSeg(ray.GetPoint(Math.Max(0, Vector3.Dot((a + bb) / 2 - ray.origin, ray.direction))), a, bb);
				Vector3 oc = ray.origin - center;
				float bq = Vector3.Dot(oc, ray.direction), cq = oc.sqrMagnitude - r * r, disc = bq * bq - cq;
				if (disc < 0) return false;
				t = -bq - Mathf.Sqrt(disc);
				if (t < 0) t = -bq + Mathf.Sqrt(disc);
				if (t < 0 || t > max) return false;
			}
			// The normal points from the collider's centre to the hit point, unlike Unity's
			// surface normal, which for a box is the face normal.
			hit.point = ray.GetPoint(t); hit.distance = t; hit.collider = c; hit.normal = (hit.point - c.box.center).normalized;
			return true;
		}
		/// <summary>
		/// The layer mask is ignored, and every enabled collider on an active object is tested,
		/// unlike Unity.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float max = float.PositiveInfinity, int mask = -1) =>
			All.Select(c => Hit(c, ray, max, out RaycastHit h) ? (RaycastHit?)h : null).Where(h => h.HasValue).Select(h => h.Value).OrderBy(h => h.distance).ToArray();
		public static bool Raycast(Ray ray, out RaycastHit hit, float max = float.PositiveInfinity, int mask = -1)
		{
			RaycastHit[] all = RaycastAll(ray, max, mask);
			hit = all.FirstOrDefault();
			return all.Length > 0;
		}
		public static bool Raycast(Ray ray, float max = float.PositiveInfinity, int mask = -1) => RaycastAll(ray, max, mask).Length > 0;
		public static bool Raycast(Vector3 o, Vector3 d, float max = float.PositiveInfinity, int mask = -1) => Raycast(new Ray(o, d), max, mask);
		public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float max = float.PositiveInfinity, int mask = -1) => Raycast(new Ray(o, d), out hit, max, mask);
	}

	public partial class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying => playing;
		public bool loop { get; set; }
		public float duration { get; set; } = 5;
		public void Play() => Play(true);
		public void Play(bool children) { playing = true; if (children) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.playing = true; }
		public void Stop() => Stop(true);
		public void Stop(bool children) { playing = false; if (children) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.playing = false; }
		public void Pause() => playing = false;
		public void Clear() { }
	}

	// Immediate-mode drawing: vertices are counted, nothing is drawn.
	public static partial class GL
	{
		public const int TRIANGLES = 4, TRIANGLE_STRIP = 5, QUADS = 7, LINES = 1;
		public static int vertices, depth;
		public static void PushMatrix() => depth++;
		public static void PopMatrix() => depth--;
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex3(float x, float y, float z) => vertices++;
		public static void Color(Color c) { }
		public static void Clear(bool depth, bool color, Color c) { }
	}

	public partial class GUIElement : Behaviour
	{
		public virtual Rect GetScreenRect() => new Rect(0, 0, 0, 0);
	}
	public partial class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
		public RectOffset border { get; set; } = new RectOffset();
		public override Rect GetScreenRect() { Vector3 p = transform.position; Rect r = pixelInset; return new Rect(p.x * Screen.width + r.x, p.y * Screen.height + r.y, r.width, r.height); }
	}
	public partial class GUIText : GUIElement
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; }
		public Material material { get; set; } = new Material((Shader)null);
		public Color color { get; set; } = Color.white;
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
	}
	public enum TextAlignment { Left, Center, Right }

	// Unity 4's cloth simulation: the cloth hangs still.
	public partial class InteractiveCloth : Component
	{
		public float density { get; set; } = 1;
		public bool enabled { get; set; } = true;
	}
}
