// Stand-in for the engine's geometry batches and generated meshes: vertex attribute arrays and
// 16-bit indices written on the CPU and handed to the stand-in renderer as buffers, and a real cube
// mesh (positions, normals, texture coordinates, indices).
using System;
using System.Buffers.Binary;
using Uno.Graphics;
using Uno.Scenes.Batching;

namespace Uno.Scenes.Batching
{
	/// <summary>
	/// One vertex attribute of a batch: a fixed number of vectors of one type, written at a cursor.
	/// </summary>
	public class BatchVertexBuffer
	{
		readonly byte[] _bytes;
		readonly int _components;
		readonly VertexBuffer _buffer;

		public VertexAttributeType DataType { get; private set; }
		public int StrideInBytes { get { return _components * 4; } }

		/// <summary>
		/// The index of the next vector written.
		/// </summary>
		public int Position { get; set; }

		internal BatchVertexBuffer(VertexAttributeType type, int components, int capacity, bool isStatic)
		{
			DataType = type;
			_components = components;
			_bytes = new byte[capacity * components * 4];
			// The vertex buffer shares the bytes, so what is written is what is drawn.
			_buffer = new VertexBuffer(new Buffer(_bytes), isStatic ? BufferUsage.Immutable : BufferUsage.Dynamic);
		}

		public void Write(Float2 v) { Write(VertexAttributeType.Float2, v.X, v.Y, 0, 0); }
		public void Write(Float3 v) { Write(VertexAttributeType.Float3, v.X, v.Y, v.Z, 0); }
		public void Write(Float4 v) { Write(VertexAttributeType.Float4, v.X, v.Y, v.Z, v.W); }

		void Write(VertexAttributeType type, float x, float y, float z, float w)
		{
			if (type != DataType)
				throw new ArgumentException("A " + type + " written to a " + DataType + " attribute");
			var offset = Position * StrideInBytes;
			if (offset + StrideInBytes > _bytes.Length)
				throw new InvalidOperationException("Batch attribute is full (" + _bytes.Length / StrideInBytes + " vertices)");
			var span = new Span<byte>(_bytes, offset, StrideInBytes);
			BinaryPrimitives.WriteSingleLittleEndian(span, x);
			BinaryPrimitives.WriteSingleLittleEndian(span.Slice(4), y);
			if (_components > 2) BinaryPrimitives.WriteSingleLittleEndian(span.Slice(8), z);
			if (_components > 3) BinaryPrimitives.WriteSingleLittleEndian(span.Slice(12), w);
			Position++;
		}

		/// <summary>
		/// Marks the data as changed before a draw; the stand-in's buffer already shares it.
		/// </summary>
		public void Invalidate()
		{
		}

		public VertexBuffer VertexBuffer { get { return _buffer; } }
	}

	public class BatchIndexBuffer
	{
		readonly byte[] _bytes;
		readonly IndexBuffer _buffer;

		public int Count { get; private set; }
		public IndexType DataType { get { return IndexType.UShort; } }

		internal BatchIndexBuffer(int capacity, bool isStatic)
		{
			_bytes = new byte[capacity * 2];
			_buffer = new IndexBuffer(new Buffer(_bytes), isStatic ? BufferUsage.Immutable : BufferUsage.Dynamic);
		}

		public void Write(ushort index)
		{
			if ((Count + 1) * 2 > _bytes.Length)
				throw new InvalidOperationException("Batch indices are full (" + _bytes.Length / 2 + ")");
			BinaryPrimitives.WriteUInt16LittleEndian(new Span<byte>(_bytes, Count * 2, 2), index);
			Count++;
		}

		public IndexBuffer IndexBuffer { get { return _buffer; } }
	}

	/// <summary>
	/// Vertices and 16-bit indices for one draw call.
	/// </summary>
	public class Batch
	{
		public BatchVertexBuffer Positions { get; private set; }
		public BatchVertexBuffer Normals { get; private set; }
		public BatchVertexBuffer TexCoord0s { get; private set; }
		public BatchVertexBuffer Attrib0Buffer { get; private set; }
		public BatchVertexBuffer Attrib1Buffer { get; private set; }
		public BatchIndexBuffer Indices { get; private set; }

		/// <summary>
		/// The number of indices written, the count a draw of the batch passes.
		/// </summary>
		public int VertexCount { get { return Indices.Count; } }

		public Batch(int maxVertices, int maxIndices, bool isStatic)
		{
			Positions = new BatchVertexBuffer(VertexAttributeType.Float3, 3, maxVertices, isStatic);
			Normals = new BatchVertexBuffer(VertexAttributeType.Float3, 3, maxVertices, isStatic);
			TexCoord0s = new BatchVertexBuffer(VertexAttributeType.Float2, 2, maxVertices, isStatic);
			Attrib0Buffer = new BatchVertexBuffer(VertexAttributeType.Float4, 4, maxVertices, isStatic);
			Attrib1Buffer = new BatchVertexBuffer(VertexAttributeType.Float4, 4, maxVertices, isStatic);
			Indices = new BatchIndexBuffer(maxIndices, isStatic);
		}
	}
}

namespace Uno.Content.Models
{
	public class Model
	{
		public Batch Batch { get; private set; }

		public Model(Batch batch)
		{
			Batch = batch;
		}
	}

	public class ModelDrawable
	{
		public Model Model { get; private set; }

		public ModelDrawable(Model model, object material)
		{
			Model = model;
		}
	}

	public class Mesh
	{
		public Uno.Collections.List<Batch> Batches { get; private set; }

		public Mesh(ModelDrawable drawable)
		{
			Batches = new Uno.Collections.List<Batch>();
			Batches.Add(drawable.Model.Batch);
		}
	}

	public static class MeshGenerator
	{
		/// <summary>
		/// An axis-aligned cube: four vertices a face with the face's outward normal, texture
		/// coordinates 0..1 over each face, two triangles a face.
		/// </summary>
		public static Model CreateCube(Float3 centre, float halfSize)
		{
			var batch = new Batch(24, 36, true);
			var axes = new[] { new Float3(1, 0, 0), new Float3(0, 1, 0), new Float3(0, 0, 1) };
			for (int face = 0; face < 6; face++)
			{
				var normal = axes[face / 2] * (face % 2 == 0 ? 1 : -1);
				var u = axes[(face / 2 + 1) % 3];
				var v = Vector.Cross(normal, u);
				var corners = new[] { new Float2(-1, -1), new Float2(1, -1), new Float2(1, 1), new Float2(-1, 1) };
				var first = (ushort)(face * 4);
				foreach (var c in corners)
				{
					batch.Positions.Write(centre + (normal + u * c.X + v * c.Y) * halfSize);
					batch.Normals.Write(normal);
					batch.TexCoord0s.Write((c + 1) * 0.5f);
				}
				foreach (var i in new[] { 0, 1, 2, 2, 3, 0 })
					batch.Indices.Write((ushort)(first + i));
			}
			return new Model(batch);
		}
	}
}
