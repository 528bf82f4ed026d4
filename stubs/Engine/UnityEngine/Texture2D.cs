// Stand-in for the Unity engine's textures, with real pixels and ImageSharp codecs (the engine is not available here).
using System;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int m_Width, m_Height;

		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	/// <summary>RGBA pixels, row 0 at the bottom as in Unity. New textures are transparent black.</summary>
	public sealed class Texture2D : Texture
	{
		Color32[] m_Pixels;

		public Texture2D(int width, int height)
		{
			Resize(width, height);
		}

		/// <summary>
		/// The format and mipmap arguments are ignored, so every texture keeps 32-bit RGBA pixels
		/// with no mipmaps, unlike Unity, which creates the texture in the format it is given.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		void Resize(int w, int h)
		{
			m_Width = Math.Max(1, w);
			m_Height = Math.Max(1, h);
			m_Pixels = new Color32[m_Width * m_Height];
		}

		internal override void OnCloned()
		{
			m_Pixels = (Color32[])m_Pixels.Clone();
		}

		bool InBounds(int x, int y, int w, int h)
		{
			if (x >= 0 && y >= 0 && w >= 0 && h >= 0 && x + w <= m_Width && y + h <= m_Height) return true;
			Debug.LogError("Texture rectangle is out of bounds (" + x + "," + y + " " + w + "x" + h + " in " + m_Width + "x" + m_Height + ")");
			return false;
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			if (!InBounds(x, y, blockWidth, blockHeight)) return new Color[0];
			Color[] result = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					result[j * blockWidth + i] = m_Pixels[(y + j) * m_Width + x + i];
			return result;
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (!InBounds(x, y, blockWidth, blockHeight)) return;
			if (colors == null || colors.Length < blockWidth * blockHeight)
			{
				Debug.LogError("SetPixels called with invalid number of pixels in the array");
				return;
			}
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					m_Pixels[(y + j) * m_Width + x + i] = colors[j * blockWidth + i];
		}

		public Color[] GetPixels() { return GetPixels(0, 0, m_Width, m_Height); }

		public void SetPixels(Color[] colors) { SetPixels(0, 0, m_Width, m_Height, colors); }

		public Color32[] GetPixels32() { return (Color32[])m_Pixels.Clone(); }

		public void SetPixels32(Color32[] colors)
		{
			if (colors == null || colors.Length != m_Pixels.Length)
			{
				Debug.LogError("SetPixels32 called with invalid number of pixels in the array");
				return;
			}
			Array.Copy(colors, m_Pixels, colors.Length);
		}

		/// <summary>Uploads to the GPU in Unity; the pixels here are always current.</summary>
		public void Apply() { }

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		public byte[] EncodeToPNG()
		{
			using (Image<Rgba32> img = ToImage())
			using (MemoryStream ms = new MemoryStream())
			{
				img.SaveAsPng(ms);
				return ms.ToArray();
			}
		}

		public byte[] EncodeToJPG() { return EncodeToJPG(75); }

		public byte[] EncodeToJPG(int quality)
		{
			using (Image<Rgba32> img = ToImage())
			using (MemoryStream ms = new MemoryStream())
			{
				img.SaveAsJpeg(ms, new JpegEncoder { Quality = Math.Max(1, Math.Min(100, quality)) });
				return ms.ToArray();
			}
		}

		/// <summary>Decodes a PNG or JPEG into this texture, taking the image's size; false if it is not an image.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0) return false;
			Image<Rgba32> img;
			try { img = Image.Load<Rgba32>(data); }
			catch (Exception) { return false; }
			using (img)
			{
				Resize(img.Width, img.Height);
				Rgba32[] raw = new Rgba32[m_Width * m_Height];
				img.CopyPixelDataTo(raw);
				for (int y = 0; y < m_Height; y++)
				{
					int src = (m_Height - 1 - y) * m_Width;
					for (int x = 0; x < m_Width; x++)
					{
						Rgba32 p = raw[src + x];
						m_Pixels[y * m_Width + x] = new Color32(p.R, p.G, p.B, p.A);
					}
				}
			}
			return true;
		}

		// Image rows run top-down; texture rows bottom-up.
		Image<Rgba32> ToImage()
		{
			Rgba32[] raw = new Rgba32[m_Width * m_Height];
			for (int y = 0; y < m_Height; y++)
			{
				int dst = (m_Height - 1 - y) * m_Width;
				for (int x = 0; x < m_Width; x++)
				{
					Color32 c = m_Pixels[y * m_Width + x];
					raw[dst + x] = new Rgba32(c.r, c.g, c.b, c.a);
				}
			}
			return Image.LoadPixelData<Rgba32>(raw, m_Width, m_Height);
		}
	}
}
