using Uno;

namespace Lorsara.CalreTec
{
	/// <summary>
	/// CPU twins of the G-buffer shaders' packing functions, so a value packed here reads back in
	/// the shaders as the value that was packed.
	/// </summary>
	public static class BufferPacker
	{
		// The shaders write 1/255 as this literal.
		const float OneOver255 = 0.00392156839f;

		/// <summary>
		/// Packs two values from 0 to 1 into one byte, 16 steps each: the first in the low four
		/// bits, the second in the high four. For example, (0.5, 1.0) gives (7 + 15*16)/255.
		/// </summary>
		public static float PackTwoFloats(float a, float b)
		{
			return (Math.Floor(a * 15) + Math.Floor(b * 15) * 16) / 255;
		}

		/// <summary>
		/// Normal in xy (xy / sqrt(8z + 8) + 0.5), linear depth in zw. The depth is split into a
		/// coarse part and the fraction of depth*255; the coarse part has the fine part's share
		/// removed, so z + w/255 gives the depth back. A depth of exactly 1 wraps to 0.
		/// </summary>
		public static Float4 PackNormalDepth(Float3 normal, float depth)
		{
			var n = normal.XY / Math.Sqrt(8 * normal.Z + 8) + 0.5f;
			var fine = Fract(depth * 255);
			var coarse = Fract(depth) - fine * OneOver255;
			return new Float4(n.X, n.Y, coarse, fine);
		}

		static float Fract(float x)
		{
			return x - Math.Floor(x);
		}
	}
}
