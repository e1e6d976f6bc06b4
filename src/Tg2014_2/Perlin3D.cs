/*
 * The constructor fills a permutation table from a seeded shuffle. Noise finds the lattice cell
 * around a point and hashes each of its eight corners to a gradient. It dots each gradient with
 * the offset to that corner and blends the eight results with the fade curve along x, then y, then
 * z.
 */
using Uno;

namespace Tg2014_2
{
	/// <summary>
	/// Gradient noise in three dimensions. The permutation is shuffled from the seed, so each seed
	/// gives its own smooth field; Noise returns values in 0..1.
	/// </summary>
	public class Perlin3D
	{
		/// <summary>
		/// Two copies of one 256-entry permutation, so the nested lookups in corner, which reach at
		/// most 511, need no wrapping.
		/// </summary>
		int[] perm = new int[512];

		static Float3[] gradients = new Float3[]{
			new Float3(1,1,0), new Float3(-1,1,0), new Float3(1,-1,0), new Float3(-1,-1,0),
			new Float3(1,0,1), new Float3(-1,0,1), new Float3(1,0,-1), new Float3(-1,0,-1),
			new Float3(0,1,1), new Float3(0,-1,1), new Float3(0,1,-1), new Float3(0,-1,-1)
		};

		public Perlin3D(int seed)
		{
			Random random = new Random(seed);
			int[] p = new int[256];
			for (int i = 0; i < 256; i++)
				p[i] = i;
			for (int i = 255; i > 0; i--)
			{
				// Scaled by i+1 and truncated, j falls in 0..i while NextFloat stays below 1.
				int j = (int)(random.NextFloat() * (i + 1));
				int t = p[i]; p[i] = p[j]; p[j] = t;
			}
			for (int i = 0; i < 512; i++)
				perm[i] = p[i & 255];
		}

		public float Noise(Float3 pos)
		{
			Float3 cell = new Float3(Math.Floor(pos.X), Math.Floor(pos.Y), Math.Floor(pos.Z));
			Float3 f = pos - cell;
			// The & 255 wraps the lattice, so the field repeats every 256 units. A negative cell
			// also wraps: -1 & 255 is 255.
			int x = (int)cell.X & 255;
			int y = (int)cell.Y & 255;
			int z = (int)cell.Z & 255;
			Float3 u = new Float3(fade(f.X), fade(f.Y), fade(f.Z));

			float x00 = lerp(corner(x, y, z, f, 0, 0, 0), corner(x, y, z, f, 1, 0, 0), u.X);
			float x10 = lerp(corner(x, y, z, f, 0, 1, 0), corner(x, y, z, f, 1, 1, 0), u.X);
			float x01 = lerp(corner(x, y, z, f, 0, 0, 1), corner(x, y, z, f, 1, 0, 1), u.X);
			float x11 = lerp(corner(x, y, z, f, 0, 1, 1), corner(x, y, z, f, 1, 1, 1), u.X);
			float n = lerp(lerp(x00, x10, u.Y), lerp(x01, x11, u.Y), u.Z);
			// The sum lies within -1..1; it is moved into 0..1.
			return Math.Saturate(n * 0.5f + 0.5f);
		}

		float corner(int x, int y, int z, Float3 f, int dx, int dy, int dz)
		{
			// The % 12 maps the hashed corner onto one of the twelve edge gradients.
			Float3 g = gradients[perm[x + dx + perm[y + dy + perm[z + dz]]] % 12];
			return Vector.Dot(g, f - new Float3(dx, dy, dz));
		}

		static float fade(float t)
		{
			// This is 6t^5 - 15t^4 + 10t^3, which gives 0 at 0, 0.5 at 0.5 and 1 at 1. Its slope
			// is zero at both ends, so neighbouring cells join smoothly.
			return t * t * t * (t * (t * 6 - 15) + 10);
		}

		static float lerp(float a, float b, float t)
		{
			return a + (b - a) * t;
		}
	}
}
