// Stand-in for Unity's WWW/WWWForm (real HTTP through HttpClient) and the Android Java bridge (AndroidJavaObject/AndroidJavaClass),
// which hands calls to C# stand-ins marked [AndroidJavaStandIn("java.class.Name")].
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public partial class WWWForm
	{
		readonly List<(string name, byte[] data, string file, string mime)> fields = new List<(string, byte[], string, string)>();
		public void AddField(string name, string value) => AddField(name, value, Encoding.UTF8);
		public void AddField(string name, string value, Encoding e) => fields.Add((name, e.GetBytes(value ?? ""), null, null));
		public void AddField(string name, int value) => AddField(name, value.ToString());
		bool Multipart => fields.Any(f => f.file != null);
		const string Boundary = "----StandInFormBoundary";
		public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = Multipart ? "multipart/form-data; boundary=" + Boundary : "application/x-www-form-urlencoded" };
		public byte[] data
		{
			get
			{
				if (!Multipart) return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.data)))));
				var m = new MemoryStream();
				void W(string s) { byte[] b = Encoding.UTF8.GetBytes(s); m.Write(b, 0, b.Length); }
				foreach (var f in fields)
				{
					W("--" + Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"" + (f.file != null ? "; filename=\"" + f.file + "\"\r\nContent-Type: " + f.mime : "") + "\r\n\r\n");
					m.Write(f.data, 0, f.data.Length); W("\r\n");
				}
				W("--" + Boundary + "--\r\n");
				return m.ToArray();
			}
		}
	}

	// Network answers are awaited when first asked for (isDone, text...), so a run does not depend on how fast the host is.
	public partial class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		readonly Task task;
		byte[] body = new byte[0];
		string err;
		Texture2D tex;
		public string url { get; }
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();
		public WWW(string url) : this(url, (byte[])null, (Dictionary<string, string>)null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] post) : this(url, post, (Dictionary<string, string>)null) { }
		public WWW(string url, byte[] post, Hashtable headers) : this(url, post, headers?.Cast<DictionaryEntry>().ToDictionary(e => e.Key.ToString(), e => e.Value?.ToString())) { }
		public WWW(string url, byte[] post, Dictionary<string, string> headers)
		{
			this.url = url;
			task = Fetch(url, post, headers);
		}
		async Task Fetch(string u, byte[] post, Dictionary<string, string> headers)
		{
			try
			{
				if (u.StartsWith("file://")) { body = File.ReadAllBytes(new Uri(u).LocalPath); return; }
				var req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, u);
				if (post != null) req.Content = new ByteArrayContent(post);
				if (headers != null)
					foreach (var h in headers)
						if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) { req.Content ??= new ByteArrayContent(new byte[0]); req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
						else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
				using HttpResponseMessage res = await http.SendAsync(req).ConfigureAwait(false);
				body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				foreach (var h in res.Headers.Concat(res.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
				responseHeaders["STATUS"] = "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase;
				if (!res.IsSuccessStatusCode) err = (int)res.StatusCode + " " + res.ReasonPhrase;
			}
			catch (Exception e) { err = e is TaskCanceledException ? "timeout" : e.InnerException?.Message ?? e.Message; }
		}
		void Wait() { try { task.Wait(); } catch { } }
		/// <summary>
		/// The getter blocks the calling thread until the request ends and always returns true. In
		/// Unity, isDone stays false while the download runs, so a coroutine that yields until
		/// isDone never waits a frame here.
		/// </summary>
		public bool isDone { get { Wait(); return true; } }
		/// <summary>
		/// Fixed at 1 after waiting, where Unity reports a rising fraction while the download runs.
		/// </summary>
		public float progress { get { Wait(); return 1; } }
		public string error { get { Wait(); return err; } }
		public byte[] bytes { get { Wait(); return body; } }
		public string text { get { Wait(); int skip = body.Length >= 3 && body[0] == 0xEF && body[1] == 0xBB && body[2] == 0xBF ? 3 : 0; return Encoding.UTF8.GetString(body, skip, body.Length - skip); } }
		public Texture2D texture { get { if (tex == null) { tex = new Texture2D(2, 2) { name = url }; tex.LoadImage(bytes); } return tex; } }
		public void Dispose() { }
		public static string UnEscapeURL(string s) => UnEscapeURL(s, Encoding.UTF8);
		/// <summary>
		/// The Encoding argument is ignored here: Uri.UnescapeDataString always decodes escaped
		/// bytes as UTF-8, while Unity decodes them with the given encoding.
		/// </summary>
		public static string UnEscapeURL(string s, Encoding e) => s == null ? null : Uri.UnescapeDataString(s.Replace("+", " "));
	}

	public partial class AndroidJavaObject : IDisposable
	{
		static Dictionary<string, Type> standIns;
		static readonly HashSet<string> told = new HashSet<string>();
		internal object target;
		internal Type type;
		public string ClassName { get; protected set; }
		protected AndroidJavaObject() { }
		public AndroidJavaObject(string className, params object[] args)
		{
			ClassName = className;
			type = Find(className);
			if (type == null) return;
			object[] a = Unwrap(args);
			ConstructorInfo c = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(k => k.GetParameters().Length == a.Length);
			if (c == null) { Missing(className + ".<init>(" + a.Length + ")"); return; }
			target = c.Invoke(Fit(c.GetParameters(), a));
		}
		internal static AndroidJavaObject Wrap(object o) => o == null ? null : o as AndroidJavaObject ?? new AndroidJavaObject { target = o, type = o.GetType(), ClassName = Name(o.GetType()) };
		static string Name(Type t) => t.GetCustomAttribute<AndroidJavaStandInAttribute>()?.ClassName ?? t.FullName;
		protected static Type Find(string className)
		{
			if (standIns == null)
			{
				standIns = new Dictionary<string, Type>();
				foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
					foreach (Type t in types) foreach (var a in t.GetCustomAttributes<AndroidJavaStandInAttribute>(false)) standIns[a.ClassName] = t;
				}
			}
			if (standIns.TryGetValue(className, out Type ty)) return ty;
			Missing(className);
			return null;
		}
		static void Missing(string what) { if (told.Add(what)) EngineHost.Log("android: no stand-in for " + what); }
		static object[] Unwrap(object[] args) => (args ?? new object[0]).Select(a => a is AndroidJavaObject j ? j.target : a).ToArray();
		static object[] Fit(ParameterInfo[] ps, object[] a)
		{
			if (ps.Length == 1 && ps[0].ParameterType == typeof(object[]) && !(a.Length == 1 && a[0] is object[])) return new object[] { a };
			return a.Select((v, i) => v != null && i < ps.Length && !ps[i].ParameterType.IsInstanceOfType(v) && v is IConvertible ? Convert.ChangeType(v, ps[i].ParameterType) : v).ToArray();
		}
		static T As<T>(object v)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)Wrap(v);
			if (v == null) return default;
			if (v is T t) return t;
			return (T)Convert.ChangeType(v, typeof(T));
		}
		object Invoke(bool isStatic, string method, object[] args)
		{
			if (type == null) return null;
			object[] a = Unwrap(args);
			BindingFlags f = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance | BindingFlags.Static);
			MethodInfo m = type.GetMethods(f).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == a.Length)
				?? type.GetMethods(f).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType == typeof(object[]));
			// A missing method is logged once and gives null, or default for Call<T>, where Unity
			// throws an AndroidJavaException.
			if (m == null) { Missing(ClassName + "." + method + "(" + a.Length + ")"); return null; }
			try { return m.Invoke(m.IsStatic ? null : target, Fit(m.GetParameters(), a)); }
			catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException.Message, e.InnerException); }
		}
		object Member(bool isStatic, string name)
		{
			if (type == null) return null;
			BindingFlags f = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance | BindingFlags.Static);
			FieldInfo fi = type.GetField(name, f);
			if (fi != null) return fi.GetValue(fi.IsStatic ? null : target);
			PropertyInfo p = type.GetProperty(name, f);
			if (p != null) return p.GetValue(p.GetMethod.IsStatic ? null : target);
			Missing(ClassName + "." + name);
			return null;
		}
		void SetMember(bool isStatic, string name, object v)
		{
			if (type == null) return;
			v = v is AndroidJavaObject j ? j.target : v;
			BindingFlags f = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance | BindingFlags.Static);
			FieldInfo fi = type.GetField(name, f);
			if (fi != null) { fi.SetValue(fi.IsStatic ? null : target, v); return; }
			PropertyInfo p = type.GetProperty(name, f);
			if (p != null) p.SetValue(p.SetMethod.IsStatic ? null : target, v); else Missing(ClassName + "." + name);
		}
		public void Call(string method, params object[] args) => Invoke(false, method, args);
		public T Call<T>(string method, params object[] args) => As<T>(Invoke(false, method, args));
		public T Get<T>(string field) => As<T>(Member(false, field));
		public T GetStatic<T>(string field) => As<T>(Member(true, field));
		public void Set<T>(string field, T v) => SetMember(false, field, v);
		public void Dispose() { }
	}
	public partial class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { ClassName = className; type = Find(className); }
	}
	public partial class AndroidJavaException : Exception { public AndroidJavaException(string m, Exception inner) : base(m, inner) { } }
	public static partial class AndroidJNI { public static int AttachCurrentThread() => 0; }
}
