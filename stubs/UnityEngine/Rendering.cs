// Stand-in for Unity's rendering types. Nothing is drawn: renderers, materials, cameras and lights
// keep the values set; a camera maps screen, viewport and world points; Texture2D holds real pixels
// and reads and writes PNG (through BigGustave).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BigGustave;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Find always returns a new Shader carrying the given name, never null; Unity returns null
		/// when no shader of that name exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; properties = new Dictionary<string, object>(source.properties); name = source.name; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetColor(string n, Color c) { properties[n] = c; }
		public Color GetColor(string n) { object v; return properties.TryGetValue(n, out v) ? (Color)v : Color.white; }
		public void SetTexture(string n, Texture t) { properties[n] = t; }
		public Texture GetTexture(string n) { object v; return properties.TryGetValue(n, out v) ? (Texture)v : null; }
		public void SetFloat(string n, float f) { properties[n] = f; }
		public float GetFloat(string n) { object v; return properties.TryGetValue(n, out v) ? (float)v : 0f; }
		public void SetTextureOffset(string n, Vector2 o) { properties[n + "_Offset"] = o; }
		public Vector2 GetTextureOffset(string n) { object v; return properties.TryGetValue(n + "_Offset", out v) ? (Vector2)v : Vector2.zero; }
		internal override Object CloneAsset() { return new Material(this); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		Material[] shared = { new Material() };
		bool instanced;
		public Material material
		{
			get
			{
				if (!instanced && shared[0] != null) { shared[0] = new Material(shared[0]); instanced = true; }
				return shared[0];
			}
			set { shared[0] = value; instanced = true; }
		}
		public Material[] materials { get { Material instance = material; return shared; } set { shared = value; } }
		internal override void CopyFrom(Component original, Dictionary<Object, Object> map)
		{
			base.CopyFrom(original, map);
			shared = (Material[])((Renderer)original).shared.Clone();
			instanced = false;
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time = 5f; }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Mesh : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		Color[] pixels;
		int w, h;
		public Texture2D(int width, int height) { Resize(width, height); }
		/// <summary>
		/// The format and mipmap arguments are ignored: pixels are always kept as full Colors with
		/// no mipmaps, whatever storage Unity would pick for them.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public override int width { get { return w; } set { } }
		public override int height { get { return h; } set { } }

		void Resize(int width, int height)
		{
			w = Math.Max(0, width); h = Math.Max(0, height);
			pixels = Enumerable.Repeat(Color.white, w * h).ToArray();
		}

		int Index(int x, int y)
		{
			x %= w; if (x < 0) x += w;
			y %= h; if (y < 0) y += h;
			return y * w + x;
		}

		public Color GetPixel(int x, int y) { return w == 0 || h == 0 ? Color.clear : pixels[Index(x, y)]; }
		public void SetPixel(int x, int y, Color c) { if (w > 0 && h > 0) pixels[Index(x, y)] = c; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int bw, int bh)
		{
			Color[] block = new Color[bw * bh];
			for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) block[j * bw + i] = GetPixel(x + i, y + j);
			return block;
		}
		public void SetPixels(Color[] colors) { SetPixels(0, 0, w, h, colors); }
		public void SetPixels(int x, int y, int bw, int bh, Color[] colors)
		{
			for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) SetPixel(x + i, y + j, colors[j * bw + i]);
		}
		/// <summary>
		/// Apply does nothing here; in Unity it uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }

		/// <summary>Reads the rendered screen, which is the rendering camera's background colour.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
		/// <summary>
		/// recalculateMipMaps is ignored, as this stub keeps no mipmaps.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			Camera cam = Camera.current ?? Camera.main;
			Color background = cam != null ? cam.backgroundColor : Color.black;
			for (int j = 0; j < (int)source.height; j++)
				for (int i = 0; i < (int)source.width; i++)
					if (destX + i < w && destY + j < h) pixels[(destY + j) * w + destX + i] = background;
		}

		public byte[] EncodeToPNG()
		{
			PngBuilder png = PngBuilder.Create(Math.Max(w, 1), Math.Max(h, 1), true);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					Color32 c = pixels[y * w + x];
					// PNG rows run top down, Unity's bottom up.
					png.SetPixel(new Pixel(c.r, c.g, c.b, c.a, false), x, h - 1 - y);
				}
			using (MemoryStream m = new MemoryStream()) { png.Save(m); return m.ToArray(); }
		}

		public bool LoadImage(byte[] data)
		{
			try
			{
				Png png = Png.Open(data);
				Resize(png.Width, png.Height);
				for (int y = 0; y < h; y++)
					for (int x = 0; x < w; x++)
					{
						Pixel p = png.GetPixel(x, h - 1 - y);
						pixels[y * w + x] = new Color32(p.R, p.G, p.B, png.HasAlphaChannel ? p.A : (byte)255);
					}
				return true;
			}
			catch (Exception) { return false; }
		}

		internal override Object CloneAsset()
		{
			Texture2D t = (Texture2D)base.CloneAsset();
			t.pixels = (Color[])pixels.Clone();
			return t;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		/// <summary>
		/// The pivot is ignored and not stored; Unity keeps it on the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2 }

	public class Camera : Behaviour
	{
		public static Camera current;
		public static Camera main
		{
			get
			{
				return World.ActiveObjects().Where(g => g.tag == "MainCamera").SelectMany(g => g.GetComponents<Camera>()).FirstOrDefault(c => c.enabled);
			}
		}

		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float depth;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public TransparencySortMode transparencySortMode;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 1f);
		public Rect rect = new Rect(0, 0, 1, 1);
		/// <summary>
		/// This is a float, with no rounding, while Unity's Camera.pixelWidth is an int.
		/// </summary>
		public float pixelWidth { get { return Screen.width * rect.width; } }
		public float pixelHeight { get { return Screen.height * rect.height; } }
		public float aspect { get { return pixelHeight == 0 ? 1f : pixelWidth / pixelHeight; } }

		float HalfHeight(float distance) { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance; }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float hh = HalfHeight(v.z);
			Vector3 local = new Vector3((v.x * 2f - 1f) * hh * aspect, (v.y * 2f - 1f) * hh, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z)); }
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float hh = HalfHeight(local.z);
			if (hh == 0f) hh = 1e-6f;
			return new Vector3((local.x / (hh * aspect) * 0.5f + 0.5f) * pixelWidth, (local.y / hh * 0.5f + 0.5f) * pixelHeight, local.z);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			Vector3 far = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane + 1f));
			return new Ray(orthographic ? near : transform.position, far - near);
		}
	}

	public class Light : Behaviour { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour { public Texture texture; public Color color = Color.grey; }

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientLight;
	}
}
