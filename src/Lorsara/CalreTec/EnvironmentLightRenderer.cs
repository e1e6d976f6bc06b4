using Lorsara.CalreTec.Geometry;
using Uno;
using Uno.Graphics;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;
using Uno.Scenes;

namespace Lorsara.CalreTec
{
	/// <summary>
	/// Adds reflections of a light's environment map within the light's reach: the view ray is
	/// mirrored about each pixel's normal, turned into world space and looked up in the cube map,
	/// weighted by the pixel's specular strength.
	/// </summary>
	internal class EnvironmentLightRenderer : ILightVisitor
	{
		readonly GBuffer _gBuffer;
		readonly Cube _cube;
		readonly GLDrawCall _draw;

		public EnvironmentLightRenderer(GBuffer gBuffer)
		{
			_gBuffer = gBuffer;
			_cube = new Cube();
			_draw = new GLDrawCall((GLProgram)BundleRegistry.Get(43));
		}

		public void Visit(PointLight light)
		{
			Draw(light, light.Range);
		}

		public void Visit(SpotLight light)
		{
			Draw(light, light.Entity.Frustum.ZFar);
		}

		void Draw(Light light, float radius)
		{
			if (light.EnvironmentMap == null) return;

			var camera = Context.Camera.Frustum;

			// Back faces only, so the volume still draws when the camera is inside it.
			_cube.Use(_draw, PolygonFace.Front);
			_draw.Uniform(1, radius);
			_draw.Uniform(2, Matrix.Translation(light.Entity.Transform.AbsolutePosition));
			_draw.Uniform(3, camera.ViewProjection);
			_draw.Uniform(4, light.Color);
			_draw.Uniform(5, _gBuffer.NormalDepth.Near);
			_draw.Uniform(6, _gBuffer.NormalDepth.Far);
			_draw.Uniform(7, camera.InverseView);
			_draw.Sampler(8, _gBuffer.DiffuseShininess.Texture, SamplerState.NearestClamp);
			_draw.Sampler(9, light.EnvironmentMap, SamplerState.LinearClamp);
			_draw.Sampler(10, _gBuffer.NormalDepth.Texture, SamplerState.NearestClamp);
			_cube.Draw(_draw);
		}
	}
}
