// Stand-in for the engine's core runtime: vector and matrix types, maths, byte buffers,
// random numbers and lists. They do the real work (the project computes with them) and hand on to
// System.Math and System.Numerics.
using System;
using N = System.Numerics;

namespace Uno
{
	public struct Float2
	{
		public float X, Y;

		public Float2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public Float2(float v) : this(v, v)
		{
		}

		public float Ratio { get { return X / Y; } }

		public static Float2 operator +(Float2 a, Float2 b) { return new Float2(a.X + b.X, a.Y + b.Y); }
		public static Float2 operator -(Float2 a, Float2 b) { return new Float2(a.X - b.X, a.Y - b.Y); }
		public static Float2 operator *(Float2 a, Float2 b) { return new Float2(a.X * b.X, a.Y * b.Y); }
		public static Float2 operator /(Float2 a, Float2 b) { return new Float2(a.X / b.X, a.Y / b.Y); }
		public static Float2 operator +(Float2 a, float b) { return a + new Float2(b); }
		public static Float2 operator -(Float2 a, float b) { return a - new Float2(b); }
		public static Float2 operator *(Float2 a, float b) { return a * new Float2(b); }
		public static Float2 operator /(Float2 a, float b) { return a / new Float2(b); }
		public static Float2 operator *(float a, Float2 b) { return new Float2(a) * b; }
		public static Float2 operator -(Float2 a) { return new Float2(-a.X, -a.Y); }
		public static bool operator ==(Float2 a, Float2 b) { return a.X == b.X && a.Y == b.Y; }
		public static bool operator !=(Float2 a, Float2 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Float2 && (Float2)o == this; }
		public override int GetHashCode() { return HashCode.Combine(X, Y); }
		public override string ToString() { return X + ", " + Y; }
	}

	public struct Float3
	{
		public float X, Y, Z;

		public Float3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public Float3(float v) : this(v, v, v)
		{
		}

		public Float3(Float3 v) : this(v.X, v.Y, v.Z)
		{
		}

		public Float3(Float2 xy, float z) : this(xy.X, xy.Y, z)
		{
		}

		public Float2 XY { get { return new Float2(X, Y); } }

		public static Float3 operator +(Float3 a, Float3 b) { return new Float3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
		public static Float3 operator -(Float3 a, Float3 b) { return new Float3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
		public static Float3 operator *(Float3 a, Float3 b) { return new Float3(a.X * b.X, a.Y * b.Y, a.Z * b.Z); }
		public static Float3 operator /(Float3 a, Float3 b) { return new Float3(a.X / b.X, a.Y / b.Y, a.Z / b.Z); }
		public static Float3 operator +(Float3 a, float b) { return a + new Float3(b); }
		public static Float3 operator -(Float3 a, float b) { return a - new Float3(b); }
		public static Float3 operator *(Float3 a, float b) { return a * new Float3(b); }
		public static Float3 operator /(Float3 a, float b) { return a / new Float3(b); }
		public static Float3 operator *(float a, Float3 b) { return new Float3(a) * b; }
		public static Float3 operator -(Float3 a) { return new Float3(-a.X, -a.Y, -a.Z); }
		public static bool operator ==(Float3 a, Float3 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
		public static bool operator !=(Float3 a, Float3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Float3 && (Float3)o == this; }
		public override int GetHashCode() { return HashCode.Combine(X, Y, Z); }
		public override string ToString() { return X + ", " + Y + ", " + Z; }
	}

	public struct Float4
	{
		public float X, Y, Z, W;

		public Float4(float x, float y, float z, float w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}

		public Float4(float v) : this(v, v, v, v)
		{
		}

		public Float4(Float3 xyz, float w) : this(xyz.X, xyz.Y, xyz.Z, w)
		{
		}

		public Float2 XY { get { return new Float2(X, Y); } }
		public Float3 XYZ { get { return new Float3(X, Y, Z); } }

		public static Float4 operator +(Float4 a, Float4 b) { return new Float4(a.X + b.X, a.Y + b.Y, a.Z + b.Z, a.W + b.W); }
		public static Float4 operator -(Float4 a, Float4 b) { return new Float4(a.X - b.X, a.Y - b.Y, a.Z - b.Z, a.W - b.W); }
		public static Float4 operator *(Float4 a, Float4 b) { return new Float4(a.X * b.X, a.Y * b.Y, a.Z * b.Z, a.W * b.W); }
		public static Float4 operator /(Float4 a, Float4 b) { return new Float4(a.X / b.X, a.Y / b.Y, a.Z / b.Z, a.W / b.W); }
		public static Float4 operator *(Float4 a, float b) { return a * new Float4(b); }
		public static Float4 operator /(Float4 a, float b) { return a / new Float4(b); }
		public static Float4 operator *(float a, Float4 b) { return new Float4(a) * b; }
		public static Float4 operator -(Float4 a) { return new Float4(-a.X, -a.Y, -a.Z, -a.W); }
		public static bool operator ==(Float4 a, Float4 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z && a.W == b.W; }
		public static bool operator !=(Float4 a, Float4 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Float4 && (Float4)o == this; }
		public override int GetHashCode() { return HashCode.Combine(X, Y, Z, W); }
		public override string ToString() { return X + ", " + Y + ", " + Z + ", " + W; }
	}

	public struct Int2
	{
		public int X, Y;

		public Int2(int x, int y)
		{
			X = x;
			Y = y;
		}

		public static Int2 operator /(Int2 a, int b) { return new Int2(a.X / b, a.Y / b); }
		public static Int2 operator *(Int2 a, int b) { return new Int2(a.X * b, a.Y * b); }
		public static explicit operator Float2(Int2 a) { return new Float2(a.X, a.Y); }
		public static bool operator ==(Int2 a, Int2 b) { return a.X == b.X && a.Y == b.Y; }
		public static bool operator !=(Int2 a, Int2 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Int2 && (Int2)o == this; }
		public override int GetHashCode() { return HashCode.Combine(X, Y); }
		public override string ToString() { return X + "x" + Y; }
	}

	public struct Recti
	{
		public Int2 Position;
		public Int2 Size;

		public Recti(Int2 position, Int2 size)
		{
			Position = position;
			Size = size;
		}
	}

	public struct Float3x3
	{
		public Float3 M1, M2, M3;

		public Float3x3(Float3 row0, Float3 row1, Float3 row2)
		{
			M1 = row0;
			M2 = row1;
			M3 = row2;
		}
	}

	public struct Float4x4
	{
		public float M11, M12, M13, M14;
		public float M21, M22, M23, M24;
		public float M31, M32, M33, M34;
		public float M41, M42, M43, M44;

		public Float4x4(Float4 row0, Float4 row1, Float4 row2, Float4 row3)
		{
			M11 = row0.X; M12 = row0.Y; M13 = row0.Z; M14 = row0.W;
			M21 = row1.X; M22 = row1.Y; M23 = row1.Z; M24 = row1.W;
			M31 = row2.X; M32 = row2.Y; M33 = row2.Z; M34 = row2.W;
			M41 = row3.X; M42 = row3.Y; M43 = row3.Z; M44 = row3.W;
		}

		public static Float4x4 Identity
		{
			get { return new Float4x4(new Float4(1, 0, 0, 0), new Float4(0, 1, 0, 0), new Float4(0, 0, 1, 0), new Float4(0, 0, 0, 1)); }
		}

		public Float4 this[int row]
		{
			get
			{
				switch (row)
				{
					case 0: return new Float4(M11, M12, M13, M14);
					case 1: return new Float4(M21, M22, M23, M24);
					case 2: return new Float4(M31, M32, M33, M34);
					case 3: return new Float4(M41, M42, M43, M44);
				}
				throw new IndexOutOfRangeException();
			}
		}

		internal N.Matrix4x4 ToNumerics()
		{
			return new N.Matrix4x4(M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44);
		}

		internal static Float4x4 FromNumerics(N.Matrix4x4 m)
		{
			return new Float4x4(new Float4(m.M11, m.M12, m.M13, m.M14), new Float4(m.M21, m.M22, m.M23, m.M24), new Float4(m.M31, m.M32, m.M33, m.M34), new Float4(m.M41, m.M42, m.M43, m.M44));
		}
	}

	public static class Math
	{
		public const float PI = (float)System.Math.PI;

		public static float Min(float a, float b) { return System.Math.Min(a, b); }
		public static float Max(float a, float b) { return System.Math.Max(a, b); }
		public static int Min(int a, int b) { return System.Math.Min(a, b); }
		public static int Max(int a, int b) { return System.Math.Max(a, b); }
		public static Float2 Min(Float2 a, Float2 b) { return new Float2(Min(a.X, b.X), Min(a.Y, b.Y)); }
		public static Float2 Max(Float2 a, Float2 b) { return new Float2(Max(a.X, b.X), Max(a.Y, b.Y)); }
		public static float Sqrt(float a) { return MathF.Sqrt(a); }
		public static float Saturate(float a) { return Clamp(a, 0, 1); }
		public static float Clamp(float a, float min, float max) { return Min(max, Max(min, a)); }
		public static double Round(double a) { return System.Math.Round(a); }
		public static float Floor(float a) { return MathF.Floor(a); }
		public static float Tan(float a) { return MathF.Tan(a); }
		public static float DegreesToRadians(float degrees) { return degrees * PI / 180f; }
	}

	public static class Vector
	{
		public static float Dot(Float3 a, Float3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }
		public static float Length(Float2 a) { return Math.Sqrt(a.X * a.X + a.Y * a.Y); }
		public static float Length(Float3 a) { return Math.Sqrt(Dot(a, a)); }
		public static Float3 Normalize(Float3 a) { return a / Length(a); }
		public static float Distance(Float3 a, Float3 b) { return Length(a - b); }

		public static Float3 Cross(Float3 a, Float3 b)
		{
			return new Float3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
		}

		/// <summary>
		/// Row vector times matrix: (v, w) * m.
		/// </summary>
		public static Float4 Transform(Float4 v, Float4x4 m)
		{
			return m[0] * v.X + m[1] * v.Y + m[2] * v.Z + m[3] * v.W;
		}

		public static Float4 Transform(Float3 p, Float4x4 m)
		{
			return Transform(new Float4(p, 1), m);
		}

		public static Float3 TransformCoordinate(Float3 p, Float4x4 m)
		{
			var r = Transform(p, m);
			return r.XYZ / r.W;
		}

		public static Float3 TransformNormal(Float3 n, Float4x4 m)
		{
			return Transform(new Float4(n, 0), m).XYZ;
		}
	}

	public static class Matrix
	{
		public static Float4x4 Mul(Float4x4 a, Float4x4 b)
		{
			return Float4x4.FromNumerics(a.ToNumerics() * b.ToNumerics());
		}

		public static Float4x4 Transpose(Float4x4 m)
		{
			return Float4x4.FromNumerics(N.Matrix4x4.Transpose(m.ToNumerics()));
		}

		public static Float4x4 Invert(Float4x4 m)
		{
			N.Matrix4x4 r;
			if (!N.Matrix4x4.Invert(m.ToNumerics(), out r))
				throw new ArgumentException("Matrix is not invertible");
			return Float4x4.FromNumerics(r);
		}

		public static Float4x4 Scaling(Float3 s)
		{
			return Float4x4.FromNumerics(N.Matrix4x4.CreateScale(s.X, s.Y, s.Z));
		}

		public static Float4x4 Translation(Float3 t)
		{
			return Float4x4.FromNumerics(N.Matrix4x4.CreateTranslation(t.X, t.Y, t.Z));
		}

		public static Float4x4 RotationQuaternion(Float4 q)
		{
			return Float4x4.FromNumerics(N.Matrix4x4.CreateFromQuaternion(new N.Quaternion(q.X, q.Y, q.Z, q.W)));
		}

		/// <summary>
		/// OpenGL perspective (clip z from -1 at near to 1 at far) for a camera looking down -Z, in
		/// the row-vector convention.
		/// </summary>
		public static Float4x4 PerspectiveRH(float fovRadians, float aspect, float zNear, float zFar)
		{
			var f = 1f / Math.Tan(fovRadians / 2);
			return new Float4x4(
				new Float4(f / aspect, 0, 0, 0),
				new Float4(0, f, 0, 0),
				new Float4(0, 0, (zFar + zNear) / (zNear - zFar), -1),
				new Float4(0, 0, 2 * zFar * zNear / (zNear - zFar), 0));
		}
	}

	public static class Quaternion
	{
		public static Float4 Identity { get { return new Float4(0, 0, 0, 1); } }

		/// <summary>
		/// The rotation that turns -Z to forward, with +Y as close to up as it can be.
		/// </summary>
		public static Float4 LookRotation(Float3 forward, Float3 up)
		{
			var z = -Vector.Normalize(forward);
			var x = Vector.Normalize(Vector.Cross(up, z));
			var y = Vector.Cross(z, x);
			var m = new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1);
			var q = N.Quaternion.CreateFromRotationMatrix(m);
			return new Float4(q.X, q.Y, q.Z, q.W);
		}

		public static Float4 Mul(Float4 a, Float4 b)
		{
			var q = new N.Quaternion(a.X, a.Y, a.Z, a.W) * new N.Quaternion(b.X, b.Y, b.Z, b.W);
			return new Float4(q.X, q.Y, q.Z, q.W);
		}

		public static Float4 Invert(Float4 q)
		{
			var r = N.Quaternion.Inverse(new N.Quaternion(q.X, q.Y, q.Z, q.W));
			return new Float4(r.X, r.Y, r.Z, r.W);
		}
	}

	public class Random
	{
		readonly System.Random _random;

		public Random(int seed)
		{
			_random = new System.Random(seed);
		}

		public float NextFloat()
		{
			return (float)_random.NextDouble();
		}
	}

	public class Buffer
	{
		readonly byte[] _data;
		readonly int _offset;

		public int SizeInBytes { get; private set; }

		public Buffer(byte[] data) : this(data, 0, data.Length)
		{
		}

		Buffer(byte[] data, int offset, int length)
		{
			_data = data;
			_offset = offset;
			SizeInBytes = length;
		}

		public Buffer CreateReadOnlySubBuffer(int offset, int length)
		{
			Check(offset, length);
			return new Buffer(_data, _offset + offset, length);
		}

		public byte GetByte(int offset)
		{
			Check(offset, 1);
			return _data[_offset + offset];
		}

		public int GetInt(int offset, bool littleEndian = true)
		{
			return BitConverter.ToInt32(Read(offset, 4, littleEndian), 0);
		}

		public long GetLong(int offset, bool littleEndian = true)
		{
			return BitConverter.ToInt64(Read(offset, 8, littleEndian), 0);
		}

		public float GetFloat(int offset, bool littleEndian = true)
		{
			return BitConverter.ToSingle(Read(offset, 4, littleEndian), 0);
		}

		byte[] Read(int offset, int count, bool littleEndian)
		{
			Check(offset, count);
			var bytes = new byte[count];
			Array.Copy(_data, _offset + offset, bytes, 0, count);
			if (littleEndian != BitConverter.IsLittleEndian)
				Array.Reverse(bytes);
			return bytes;
		}

		void Check(int offset, int count)
		{
			if (offset < 0 || count < 0 || offset + count > SizeInBytes)
				throw new ArgumentOutOfRangeException("offset", "Range " + offset + "+" + count + " is outside the buffer of " + SizeInBytes + " bytes");
		}
	}
}

namespace Uno.Collections
{
	public class List<T> : System.Collections.Generic.List<T>
	{
	}
}
