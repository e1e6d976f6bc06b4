using Lorsara.CalreTec.Geometry;
using Uno;
using Uno.Graphics;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;
using Uno.Scenes;

namespace Lorsara.CalreTec
{
	/// <summary>
	/// Screen-space ambient occlusion from the normal/depth G-buffer. The visibility the shader
	/// writes to alpha multiplies the ambient colour already in the target.
	/// </summary>
	internal class AORenderer
	{
		readonly Quad _quad;
		readonly GLDrawCall _draw;

		public Float3 Color { get; set; }

		public float Multiplier { get; set; }

		public float Exponent { get; set; }

		public float Radius { get; set; }

		public float Bias { get; set; }

		public float Eps { get; set; }

		public float MaxScreenRadius { get; set; }

		public AORenderer()
		{
			_quad = new Quad();
			_draw = new GLDrawCall((GLProgram)BundleRegistry.Get(36));
		}

		public void Draw(GBuffer gBuffer)
		{
			var size = (Float2)Context.RenderTarget.Size;

			// Source times zero plus destination times visibility: only the darkening remains.
			_draw.BlendEnabled = true;
			_draw.BlendSrcRgb = BlendOperand.Zero;
			_draw.BlendSrcAlpha = BlendOperand.Zero;
			_draw.BlendDstRgb = BlendOperand.SrcAlpha;
			_draw.BlendDstAlpha = BlendOperand.SrcAlpha;
			_draw.DepthTestEnabled = false;
			_draw.WriteDepth = false;
			_draw.LineWidth = 1;

			_draw.Use();
			_draw.Attrib(0, VertexAttributeType.Float2, _quad.Vertices, 8, 0);
			// The pixel coordinate seeds the per-pixel rotation of the sample spiral.
			_draw.Uniform(1, size);
			_draw.Uniform(2, gBuffer.NormalDepth.Near);
			_draw.Uniform(3, gBuffer.NormalDepth.Far);
			_draw.Uniform(4, Radius);
			_draw.Uniform(5, MaxScreenRadius);
			// The sample radius is a share of the target's height; in uv, x needs it scaled by
			// height/width to keep the spiral round.
			_draw.Uniform(6, new Float2(size.Y / size.X, 1));
			_draw.Uniform(7, Bias);
			_draw.Uniform(8, Eps);
			_draw.Uniform(9, Multiplier);
			_draw.Uniform(10, Exponent);
			_draw.Sampler(11, gBuffer.NormalDepth.Texture, SamplerState.NearestClamp);
			_draw.Draw(Quad.IndexCount, IndexType.UShort, _quad.Indices);
		}
	}
}
