// Stand-in for Unity's rendering types: textures with real pixels, sprites, materials, renderers (sorting,
// colour, visibility) and TextMesh. Nothing is drawn; the host's "screen" command prints what is shown.
using System;
using System.Linq;

namespace UnityEngine {

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture : Object {
		public virtual int width { get; set; } = 2;
		public virtual int height { get; set; } = 2;
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;
		public int anisoLevel = 1;
	}

	/// <summary> A texture with real RGBA pixels (row 0 is the bottom row, as in Unity). </summary>
	public class Texture2D : Texture {
		Color[] _pixels;
		int _w, _h;
		public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
		public int mipmapCount { get; private set; } = 1;

		public Texture2D( int width, int height ) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D( int width, int height, TextureFormat format, bool mipmap ) {
			_w = width; _h = height; this.format = format;
			mipmapCount = mipmap ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(width, height)), 2)) : 1;
			_pixels = Enumerable.Repeat(new Color(0.804f, 0.804f, 0.804f, 0.804f), width * height).ToArray();
		}
		public override int width { get { return _w; } set { } }
		public override int height { get { return _h; } set { } }

		public Color GetPixel( int x, int y ) {
			// Reads outside the texture are clamped to the edge whatever wrapMode says, unlike
			// Unity, which repeats them under Repeat.
			x = Mathf.Clamp(x, 0, _w - 1); y = Mathf.Clamp(y, 0, _h - 1);
			return _pixels[y * _w + x];
		}
		public void SetPixel( int x, int y, Color c ) {
			if( x < 0 || y < 0 || x >= _w || y >= _h ) return;
			_pixels[y * _w + x] = c;
		}
		public Color[] GetPixels() { return (Color[])_pixels.Clone(); }
		/// <summary>
		/// Only one level is kept, so any miplevel gives the full-size pixels.
		/// </summary>
		public Color[] GetPixels( int miplevel ) { return GetPixels(); }
		public Color[] GetPixels( int x, int y, int blockWidth, int blockHeight ) {
			var r = new Color[blockWidth * blockHeight];
			for( int j = 0; j < blockHeight; j++ ) for( int i = 0; i < blockWidth; i++ ) r[j * blockWidth + i] = GetPixel(x + i, y + j);
			return r;
		}
		public Color32[] GetPixels32() { return _pixels.Select(c => (Color32)c).ToArray(); }
		public void SetPixels( Color[] colors ) { SetPixels(colors, 0); }
		public void SetPixels( Color[] colors, int miplevel ) {
			if( colors.Length != _pixels.Length ) throw new ArgumentException("Array size must be at least width*height");
			Array.Copy(colors, _pixels, colors.Length);
		}
		public void SetPixels( int x, int y, int blockWidth, int blockHeight, Color[] colors ) {
			for( int j = 0; j < blockHeight; j++ ) for( int i = 0; i < blockWidth; i++ ) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}
		public void SetPixels32( Color32[] colors ) { SetPixels(colors.Select(c => (Color)c).ToArray()); }
		/// <summary> Bilinear sample at normalized coordinates, texel centres at (i + 0.5) / size. </summary>
		public Color GetPixelBilinear( float u, float v ) {
			float x = u * _w - 0.5f, y = v * _h - 0.5f;
			int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
			float fx = x - x0, fy = y - y0;
			var a = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
			var b = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
			return Color.Lerp(a, b, fy);
		}
		public void Apply() { }
		public void Apply( bool updateMipmaps ) { }
		public void Apply( bool updateMipmaps, bool makeNoLongerReadable ) { }
		public bool Resize( int width, int height ) {
			_w = width; _h = height; _pixels = new Color[width * height];
			return true;
		}
		public bool Resize( int width, int height, TextureFormat format, bool hasMipMap ) { this.format = format; return Resize(width, height); }
		/// <summary> Image bytes are not decoded by the stand-in: the texture keeps its size. </summary>
		public bool LoadImage( byte[] data ) { return data != null && data.Length > 0; }
	}

	public class Sprite : Object {
		public Texture2D texture;
		public Rect rect = new Rect(0, 0, 2, 2);
		public Vector2 pivot;
		public float pixelsPerUnit = 100;
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
		public static Sprite Create( Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100 ) {
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
		}
	}

	public class Shader : Object {
		/// <summary>
		/// Any name gives a new shader, while Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find( string name ) { return new Shader { name = name }; }
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public int renderQueue = 2000;
		public Material( Shader shader ) { this.shader = shader; }
		public Material( Material source ) { color = source.color; mainTexture = source.mainTexture; shader = source.shader; name = source.name; }
		public Material() { }
		/// <summary>
		/// Only "_Color" is stored. GetColor ignores the name, and SetTexture sets the main texture
		/// whatever the name.
		/// </summary>
		public void SetColor( string name, Color value ) { if( name == "_Color" ) color = value; }
		public Color GetColor( string name ) { return color; }
		public void SetFloat( string name, float value ) { }
		public void SetTexture( string name, Texture value ) { mainTexture = value; }
	}

	public class Font : Object { }
	public class TextAsset : Object {
		public string text = "";
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public int sortingLayerID;
		[SerializeField] Material _material;
		public Material[] sharedMaterials = new Material[0];
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		/// <summary> Like Unity, the first read makes the renderer its own copy of the shared material. </summary>
		public Material material {
			get { if( _material == null ) _material = new Material { name = name }; return _material; }
			set { _material = value; }
		}
		/// <summary>
		/// sharedMaterial is the same instance as material, while Unity keeps the shared one apart
		/// from the renderer's own copy.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { _material = value; } }
		public Material[] materials { get { return new[] { material }; } set { if( value.Length > 0 ) _material = value[0]; } }
		/// <summary>
		/// Bounds come from the position and the lossy scale, not from a mesh or sprite.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}
	public class LineRenderer : Renderer {
		public int positionCount;
		/// <summary>
		/// Positions are not stored.
		/// </summary>
		public void SetPosition( int index, Vector3 position ) { }
		public void SetVertexCount( int count ) { positionCount = count; }
	}
	public class MeshFilter : Component { public Mesh mesh; public Mesh sharedMesh; }
	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Color32[] colors32 = new Color32[0];
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public FontStyle fontStyle;
		public Font font;
	}

	public class CanvasGroup : Behaviour {
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public class Canvas : Behaviour {
		public RenderMode renderMode;
		public Camera worldCamera;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}
	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1; }
	/// <summary> A particle effect: it plays from the start until stopped (nothing is drawn). </summary>
	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; } = true;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
