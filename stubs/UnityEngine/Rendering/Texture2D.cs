// Stand-in for the engine's Texture2D (UnityEngine): a texture whose pixels are kept as RGB bytes. Nothing
// is rendered, so ReadPixels takes a black screen; EncodeToPNG writes a real PNG of the pixels.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		byte[] m_Rgb;

		public Texture2D(int width, int height)
		{
			m_Width = Math.Max(1, width);
			m_Height = Math.Max(1, height);
			m_Rgb = new byte[m_Width * m_Height * 3];
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
		{
		}

		/// Copies the screen's pixels in source to (destX, destY); the stand-in's screen is black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int w = Math.Min((int)source.width, m_Width - destX), h = Math.Min((int)source.height, m_Height - destY);
			for (int y = 0; y < h; y++) Array.Clear(m_Rgb, ((destY + y) * m_Width + destX) * 3, Math.Max(0, w) * 3);
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				// PNG rows run top to bottom; the texture's rows bottom to top.
				for (int y = m_Height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					z.Write(m_Rgb, y * m_Width * 3, m_Width * 3);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			WriteInt(header, 0, m_Width);
			WriteInt(header, 4, m_Height);
			header[8] = 8;	// bit depth
			header[9] = 2;	// RGB
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] buf = new byte[12 + data.Length];
			WriteInt(buf, 0, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, buf, 4);
			Array.Copy(data, 0, buf, 8, data.Length);
			uint crc = 0xFFFFFFFFu;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= buf[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
			}
			WriteInt(buf, 8 + data.Length, (int)~crc);
			s.Write(buf, 0, buf.Length);
		}

		static void WriteInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}
	}
}
