// Stand-in for the QoiSharp library (QOI image decoding): the decoding itself is handed on to the NuGet
// package Sdcb.SimdCodecs.Qoi; this only keeps the shape SpriteLoader calls.
using Sdcb.SimdCodecs.Abstractions;

namespace QoiSharp
{
	/// <summary>A decoded image: Data is tightly packed RGBA, 4 bytes a pixel, as Texture2D.SetData takes for SurfaceFormat.Color.</summary>
	public class QoiImage
	{
		public int Width { get; }
		public int Height { get; }
		public byte[] Data { get; }

		public QoiImage(int width, int height, byte[] data)
		{
			Width = width;
			Height = height;
			Data = data;
		}
	}

	public static class QoiDecoder
	{
		/// <summary>Always RGBA: a 3-channel file comes out opaque. Malformed data throws InvalidDataException.</summary>
		public static QoiImage Decode(byte[] data)
		{
			var info = Sdcb.SimdCodecs.Qoi.QoiDecoder.ReadInfo(data);
			var rgba = new byte[info.Width * info.Height * 4];
			Sdcb.SimdCodecs.Qoi.QoiDecoder.DecodeTo(data, rgba, PixelFormat.Rgba32);
			return new QoiImage(info.Width, info.Height, rgba);
		}
	}
}
