/*
 * Draw turns Direction from texels into uv steps and passes six signed tap offsets, the depth
 * range and both effect weights as uniforms. It then draws the screen quad into the current target
 * with depth test and depth write off. Direction sets both the axis and the step length of one
 * blur.
 */
using Lorsara.CalreTec.Geometry;
using Uno;
using Uno.Graphics;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

namespace Lorsara.CalreTec
{
	/// <summary>
	/// Seven-tap blur along Direction (in texels) that keeps edges: a tap counts less the further
	/// its depth and the more its normal differ from the centre's.
	/// </summary>
	internal class BilateralBlur
	{
		readonly Quad _quad;
		readonly GLDrawCall _draw;

		public Float2 Direction { get; set; }

		public float NormalEffect { get; set; }

		public float DepthEffect { get; set; }

		public BilateralBlur()
		{
			_quad = new Quad();
			_draw = new GLDrawCall((GLProgram)BundleRegistry.Get(37));
		}

		public void Draw(GBuffer gBuffer, Texture2D source)
		{
			// Dividing by the source size turns texels into uv: a Direction of (1,0) on a 512-wide
			// source gives a step of 1/512 in x.
			var texel = new Float2(Direction.X / source.Size.X, Direction.Y / source.Size.Y);

			_draw.DepthTestEnabled = false;
			_draw.WriteDepth = false;
			_draw.LineWidth = 1;

			_draw.Use();
			_draw.Attrib(0, VertexAttributeType.Float2, _quad.Vertices, 8, 0);
			// Only the six steps on either side of the centre are passed; no zero offset is sent.
			_draw.Uniform(1, texel * -3);
			_draw.Uniform(2, texel * -2);
			_draw.Uniform(3, texel * -1);
			_draw.Uniform(4, texel * 1);
			_draw.Uniform(5, texel * 2);
			_draw.Uniform(6, texel * 3);
			_draw.Uniform(7, gBuffer.NormalDepth.Near);
			_draw.Uniform(8, gBuffer.NormalDepth.Far);
			_draw.Uniform(9, DepthEffect);
			_draw.Uniform(10, NormalEffect);
			_draw.Sampler(11, source, SamplerState.NearestClamp);
			_draw.Sampler(12, gBuffer.NormalDepth.Texture, SamplerState.NearestClamp);
			_draw.Draw(Quad.IndexCount, IndexType.UShort, _quad.Indices);
		}
	}
}
