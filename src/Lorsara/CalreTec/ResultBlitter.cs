using Lorsara.CalreTec.Geometry;
using Uno;
using Uno.Graphics;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

namespace Lorsara.CalreTec
{
	/// <summary>
	/// Copies the lit image into the current target. Alpha carries how far each pixel lies from
	/// the focus plane, |depth - FocusDepth| / FocusRange clamped to 1, for the depth-of-field
	/// blur that follows.
	/// </summary>
	internal class ResultBlitter
	{
		readonly GBuffer _gBuffer;
		readonly Quad _quad;
		readonly GLDrawCall _draw;

		public float FocusRange { get; set; }

		/// <summary>
		/// Distance from the camera, along its view axis, that stays sharp.
		/// </summary>
		public float FocusDepth { get; set; }

		public ResultBlitter(GBuffer gBuffer)
		{
			_gBuffer = gBuffer;
			_quad = new Quad();
			_draw = new GLDrawCall((GLProgram)BundleRegistry.Get(39));
		}

		/// <summary>
		/// Without dof the blur amount has no reader, so alpha is left as it is in the target.
		/// </summary>
		public void Draw(Texture2D source, bool dof)
		{
			_draw.WriteAlpha = dof;
			_draw.DepthTestEnabled = false;
			_draw.WriteDepth = false;
			_draw.LineWidth = 1;

			_draw.Use();
			_draw.Attrib(0, VertexAttributeType.Float2, _quad.Vertices, 8, 0);
			_draw.Uniform(1, _gBuffer.NormalDepth.Near);
			_draw.Uniform(2, _gBuffer.NormalDepth.Far);
			_draw.Uniform(3, FocusDepth);
			_draw.Uniform(4, FocusRange);
			_draw.Sampler(5, source, SamplerState.LinearClamp);
			_draw.Sampler(6, _gBuffer.NormalDepth.Texture, SamplerState.NearestClamp);
			_draw.Draw(Quad.IndexCount, IndexType.UShort, _quad.Indices);
		}
	}
}
