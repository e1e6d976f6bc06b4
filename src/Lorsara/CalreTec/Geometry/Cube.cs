using Uno;
using Uno.Graphics;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

namespace Lorsara.CalreTec.Geometry
{
	/// <summary>
	/// Light volume: the cube -1..1 as Float3 positions (stride 12), 36 indices, each face wound
	/// counter-clockwise seen from outside. Scaled by a radius it bounds a point light; taken
	/// through a light's inverse projection it becomes the spot light's frustum.
	/// </summary>
	internal class Cube
	{
		const int IndexCount = 36;

		readonly VertexBuffer _vertices;
		readonly IndexBuffer _indices;

		/// <summary>
		/// Sets a light's draw up to add into the target (blend One, One) with no depth test or
		/// write and the given faces culled, and binds the volume to attribute 0.
		/// </summary>
		public void Use(GLDrawCall draw, PolygonFace cullFace)
		{
			draw.CullFace = cullFace;
			draw.BlendEnabled = true;
			draw.BlendSrcRgb = BlendOperand.One;
			draw.BlendSrcAlpha = BlendOperand.One;
			draw.BlendDstRgb = BlendOperand.One;
			draw.BlendDstAlpha = BlendOperand.One;
			draw.DepthTestEnabled = false;
			draw.WriteDepth = false;
			draw.LineWidth = 1;

			draw.Use();
			draw.Attrib(0, VertexAttributeType.Float3, _vertices, 12, 0);
		}

		public void Draw(GLDrawCall draw)
		{
			draw.Draw(IndexCount, IndexType.UShort, _indices);
		}

		public Cube()
		{
			// Vertex i has x from bit 0, y from bit 1 and z from bit 2 (0 is -1, 1 is +1).
			var positions = new Float3[8];
			for (int i = 0; i < 8; i++)
				positions[i] = new Float3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1);

			var indices = new ushort[]
			{
				4, 5, 7, 7, 6, 4, // +Z
				0, 2, 3, 3, 1, 0, // -Z
				5, 1, 3, 3, 7, 5, // +X
				0, 4, 6, 6, 2, 0, // -X
				6, 7, 3, 3, 2, 6, // +Y
				0, 1, 5, 5, 4, 0, // -Y
			};

			_vertices = new VertexBuffer(ToBuffer(positions), BufferUsage.Immutable);
			_indices = new IndexBuffer(BufferConverters.ToBuffer(indices), BufferUsage.Immutable);
		}

		/// <summary>
		/// Little-endian floats, x, y, z a vertex.
		/// </summary>
		static Buffer ToBuffer(Float3[] data)
		{
			var bytes = new byte[data.Length * 12];
			for (int i = 0; i < data.Length; i++)
			{
				Put(bytes, i * 12, data[i].X);
				Put(bytes, i * 12 + 4, data[i].Y);
				Put(bytes, i * 12 + 8, data[i].Z);
			}
			return new Buffer(bytes);
		}

		static void Put(byte[] bytes, int offset, float value)
		{
			System.Buffers.Binary.BinaryPrimitives.WriteSingleLittleEndian(new System.Span<byte>(bytes, offset, 4), value);
		}
	}
}
