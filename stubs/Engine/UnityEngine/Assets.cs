// Stand-in for Unity's assets: Texture/Texture2D (real pixels and PNG encoding), RenderTexture, TextAsset, Font, Material, Shader, Sprite, AudioClip.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Texture and asset types that keep their data in memory: Texture2D holds a real pixel array
	/// and writes genuine PNG files, while the others mostly store what they are given.
	/// </summary>
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13 }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum RenderTextureFormat { ARGB32, Depth, Default = 7 }

	public partial class Texture : Object
	{
		protected int w, h;
		public virtual int width { get => w; set => w = value; }
		public virtual int height { get => h; set => h = value; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public partial class Texture2D : Texture
	{
		Color[] px;
		public TextureFormat format { get; private set; }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Resize(width, height); this.format = format; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }
		public bool Resize(int width, int height) { w = Math.Max(0, width); h = Math.Max(0, height); px = new Color[w * h]; return true; }
		public bool Resize(int width, int height, TextureFormat f, bool mip) { format = f; return Resize(width, height); }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) px[y * w + x] = c; }
		/// <summary>
		/// Out-of-range coordinates are always clamped here, whatever wrapMode says, unlike Unity,
		/// which repeats them under TextureWrapMode.Repeat.
		/// </summary>
		public Color GetPixel(int x, int y) => w == 0 || h == 0 ? Color.clear : px[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)];
		public void SetPixels(Color[] c) { Array.Copy(c, px, Math.Min(c.Length, px.Length)); }
		public void SetPixels(int x, int y, int bw, int bh, Color[] c) { for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) SetPixel(x + i, y + j, c[j * bw + i]); }
		/// <summary>
		/// Does nothing here, unlike Unity, where Apply uploads the changed pixels to the GPU;
		/// GetPixel already sees every SetPixel.
		/// </summary>
		public void Apply() { }
		public void Apply(bool mip) { }
		public void Apply(bool mip, bool makeNoLongerReadable) { }
		// The screen and render textures hold no picture: the read area comes out blank (clear).
		public void ReadPixels(Rect r, int dx, int dy) { for (int j = 0; j < (int)r.height; j++) for (int i = 0; i < (int)r.width; i++) SetPixel(dx + i, dy + j, Color.clear); }
		public void ReadPixels(Rect r, int dx, int dy, bool mip) => ReadPixels(r, dx, dy);
		/// <summary>
		/// Only a PNG is recognised, and only its width and height are read from the header; the
		/// pixels stay clear. Other non-empty data gives an 8×8 texture and true, unlike Unity,
		/// which returns false for data it cannot decode.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			if (data != null && data.Length > 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				Resize((data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19], (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23]);
				return true;
			}
			Resize(8, 8);
			return data != null && data.Length > 0;
		}
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = h - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < w; x++) { Color32 c = px[y * w + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a); }
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			var o = new MemoryStream();
			o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] ihdr = new byte[13];
			Be(ihdr, 0, (uint)w); Be(ihdr, 4, (uint)h); ihdr[8] = 8; ihdr[9] = 6;
			Chunk(o, "IHDR", ihdr); Chunk(o, "IDAT", z.ToArray()); Chunk(o, "IEND", new byte[0]);
			return o.ToArray();
		}
		static void Be(byte[] b, int i, uint v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
		static uint[] crcTable;
		static void Chunk(Stream o, string type, byte[] data)
		{
			if (crcTable == null) { crcTable = new uint[256]; for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; crcTable[n] = c; } }
			byte[] len = new byte[4], t = Encoding.ASCII.GetBytes(type), crc = new byte[4];
			Be(len, 0, (uint)data.Length);
			uint x = 0xFFFFFFFFu;
			foreach (byte b in t) x = crcTable[(x ^ b) & 0xFF] ^ (x >> 8);
			foreach (byte b in data) x = crcTable[(x ^ b) & 0xFF] ^ (x >> 8);
			Be(crc, 0, x ^ 0xFFFFFFFFu);
			o.Write(len); o.Write(t); o.Write(data); o.Write(crc);
		}
		public static Texture2D whiteTexture { get { var t = new Texture2D(4, 4); t.SetPixels(Array.ConvertAll(new Color[16], c => Color.white)); return t; } }
	}

	public partial class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public int depth;
		public RenderTexture(int width, int height, int depth) { w = width; h = height; this.depth = depth; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat f) : this(width, height, depth) { }
		public bool Create() => true;
	}

	public partial class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this(new byte[0]) { }
		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
		internal TextAsset(byte[] data) { this.data = data; }
		public string text
		{
			get
			{
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}
		public byte[] bytes => (byte[])data.Clone();
		public override string ToString() => text;
	}

	public partial class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
		public Material material { get; set; }
		public int fontSize => 16;
	}

	public partial class Shader : Object
	{
		/// <summary>
		/// Returns a shader for any name, unlike Unity, which returns null for an unknown one.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	// Records the values set on it; nothing is drawn.
	public partial class Material : Object
	{
		readonly System.Collections.Generic.Dictionary<string, object> props = new System.Collections.Generic.Dictionary<string, object>();
		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; name = shader?.name ?? "Material"; }
		public Material(Material m) { shader = m.shader; name = m.name; foreach (var kv in m.props) props[kv.Key] = kv.Value; }
		public Material(string contents) { name = "Material"; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		T Get<T>(string n, T d) => props.TryGetValue(n, out object v) && v is T t ? t : d;
		public void SetFloat(string n, float v) => props[n] = v;
		public float GetFloat(string n) => Get(n, 0f);
		public void SetInt(string n, int v) => props[n] = (float)v;
		public int GetInt(string n) => (int)Get(n, 0f);
		public void SetColor(string n, Color v) => props[n] = v;
		public Color GetColor(string n) => Get(n, Color.white);
		public void SetVector(string n, Vector4 v) => props[n] = v;
		public void SetTexture(string n, Texture v) => props[n] = v;
		public Texture GetTexture(string n) => Get<Texture>(n, null);
		public bool SetPass(int pass) => true;
	}

	public partial class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100;
		public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) => Create(t, r, pivot, 100);
		public static Sprite Create(Texture2D t, Rect r, Vector2 pivot, float ppu) => new Sprite { texture = t, rect = r, pivot = pivot, pixelsPerUnit = ppu, name = t?.name ?? "" };
	}

	public partial class AudioClip : Object
	{
		public float length { get; set; } = 1;
		public int samples => 44100;
		public int frequency => 44100;
	}

	public static partial class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1);
	}
}
