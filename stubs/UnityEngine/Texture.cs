// Stand-in for the Unity engine: textures with real pixels (PNG/JPG through StbImageSharp and StbImageWriteSharp), render textures and sprites.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Texture2D : Texture
	{
		int w, h;
		// Row 0 is the bottom row, as in Unity.
		Color32[] pixels;
		TextureFormat format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			format = textureFormat;
			Allocate(width, height);
		}

		void Allocate(int width, int height)
		{
			w = width;
			h = height;
			pixels = new Color32[w * h];
			for (int i = 0; i < pixels.Length; i++)
				pixels[i] = new Color32(255, 255, 255, 255);
		}

		public override int width { get { return w; } set { } }
		public override int height { get { return h; } set { } }

		bool hasAlpha { get { return format != TextureFormat.RGB24; } }

		static byte ToByte(float f)
		{
			return (byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255f);
		}

		static Color ToColor(Color32 c)
		{
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}

		static Color Mix(Color a, Color b, float t)
		{
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		int Index(int x, int y)
		{
			x %= w;
			if (x < 0) x += w;
			y %= h;
			if (y < 0) y += h;
			return y * w + x;
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= w || y >= h)
				return;
			pixels[y * w + x] = new Color32(ToByte(color.r), ToByte(color.g), ToByte(color.b), hasAlpha ? ToByte(color.a) : (byte)255);
		}

		public Color GetPixel(int x, int y)
		{
			return ToColor(pixels[Index(x, y)]);
		}

		// u, v in 0..1 from the bottom-left, repeating outside.
		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * w - 0.5f, y = v * h - 0.5f;
			int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
			float fx = x - x0, fy = y - y0;
			Color a = Mix(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
			Color b = Mix(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
			return Mix(a, b, fy);
		}

		public Color32[] GetPixels32()
		{
			return (Color32[])pixels.Clone();
		}

		/// <summary>
		/// Does nothing in this stub: pixels set here are read back at once, and there is no GPU
		/// copy to upload as in Unity.
		/// </summary>
		public void Apply()
		{
		}

		/// <summary>
		/// Leaves format and pixels unchanged in this stub, unlike Unity, which converts the
		/// texture to a compressed format.
		/// </summary>
		public void Compress(bool highQuality)
		{
		}

		// Nothing renders into a RenderTexture here, so there are no pixels to read: the texture keeps its own.
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		// RGBA bytes, top row first, as image files hold them.
		byte[] FileRows()
		{
			byte[] data = new byte[w * h * 4];
			for (int y = 0; y < h; y++) {
				for (int x = 0; x < w; x++) {
					Color32 c = pixels[(h - 1 - y) * w + x];
					int o = (y * w + x) * 4;
					data[o] = c.r;
					data[o + 1] = c.g;
					data[o + 2] = c.b;
					data[o + 3] = c.a;
				}
			}
			return data;
		}

		public byte[] EncodeToPNG()
		{
			using (MemoryStream ms = new MemoryStream()) {
				new ImageWriter().WritePng(FileRows(), w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
				return ms.ToArray();
			}
		}

		public byte[] EncodeToJPG()
		{
			using (MemoryStream ms = new MemoryStream()) {
				new ImageWriter().WriteJpg(FileRows(), w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms, 75);
				return ms.ToArray();
			}
		}

		// Replaces size and pixels with the PNG/JPG image; false if the bytes are not an image.
		public bool LoadImage(byte[] data)
		{
			ImageResult img;
			try {
				img = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			} catch (Exception) {
				return false;
			}
			if (img == null)
				return false;
			Allocate(img.Width, img.Height);
			for (int y = 0; y < h; y++) {
				for (int x = 0; x < w; x++) {
					int o = ((h - 1 - y) * w + x) * 4;
					pixels[y * w + x] = new Color32(img.Data[o], img.Data[o + 1], img.Data[o + 2], hasAlpha ? img.Data[o + 3] : (byte)255);
				}
			}
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite s = new Sprite();
			s.texture = texture;
			s.rect = rect;
			s.pivot = pivot;
			s.name = texture != null ? texture.name : "Sprite";
			return s;
		}
	}
}
