// Stand-in of UnityEngine.Texture, Texture2D, TextureFormat and Font: named assets that keep their size; no pixels are drawn.
namespace UnityEngine
{
	public enum TextureWrapMode { Repeat, Clamp }

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		// A placeholder texture (loaded by name, no art) has this size.
		public const int PlaceholderSize = 64;
		public virtual int width { get; set; } = PlaceholderSize;
		public virtual int height { get; set; } = PlaceholderSize;
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) { return new Color[blockWidth * blockHeight]; }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors) { }
		public void SetPixels(Color[] colors) { }
		public void Apply() { }
	}

	public class Font : Object
	{
	}
}
