using Uno;
using Uno.Graphics;
using Uno.Runtime.Implementation.Internal;

namespace Lorsara.CalreTec.Geometry
{
	/// <summary>
	/// The unit quad the screen passes draw: Float2 corners 0..1 (stride 8) as two triangles,
	/// 0,1,2 and 2,3,0.
	/// </summary>
	internal class Quad
	{
		public const int IndexCount = 6;

		readonly VertexBuffer _vertices;
		readonly IndexBuffer _indices;

		public VertexBuffer Vertices
		{
			get { return _vertices; }
		}

		public IndexBuffer Indices
		{
			get { return _indices; }
		}

		public Quad()
		{
			var quad = new Float2[] { new Float2(0, 0), new Float2(1, 0), new Float2(1, 1), new Float2(0, 1) };
			var indices = new ushort[] { 0, 1, 2, 2, 3, 0 };

			_vertices = new VertexBuffer(BufferConverters.ToBuffer(quad), BufferUsage.Immutable);
			_indices = new IndexBuffer(BufferConverters.ToBuffer(indices), BufferUsage.Immutable);
		}
	}
}
