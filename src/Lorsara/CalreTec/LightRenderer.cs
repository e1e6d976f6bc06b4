using Lorsara.CalreTec.Geometry;
using Uno;
using Uno.Graphics;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;
using Uno.Scenes;

namespace Lorsara.CalreTec
{
	/// <summary>
	/// Adds point and spot lights without shadows into the current target. Each light draws its
	/// volume, and the shader lights the G-buffer pixels the volume covers. Positions and
	/// directions go to the shaders in the camera's view space, as the G-buffer holds them.
	/// </summary>
	internal class LightRenderer : ILightVisitor
	{
		readonly GBuffer _gBuffer;
		readonly Cube _cube;
		readonly GLDrawCall _pointDraw;
		readonly GLDrawCall _spotDraw;

		/// <summary>
		/// When true, spot lights that cast shadows are skipped, because the shadow-map renderer
		/// draws them with their shadows. Point lights have no shadow map, so they are always drawn
		/// here.
		/// </summary>
		public bool DrawShadows { get; set; }

		public LightRenderer(GBuffer gBuffer)
		{
			_gBuffer = gBuffer;
			_cube = new Cube();
			_pointDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(41));
			_spotDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(42));
		}

		public void Visit(PointLight light)
		{
			var camera = Context.Camera.Frustum;
			var position = light.Entity.Transform.AbsolutePosition;

			// Back faces only, so the volume still lights when the camera is inside it.
			_cube.Use(_pointDraw, PolygonFace.Front);
			_pointDraw.Uniform(1, light.Range);
			_pointDraw.Uniform(2, Matrix.Translation(position));
			_pointDraw.Uniform(3, camera.ViewProjection);
			_pointDraw.Uniform(4, light.Color);
			_pointDraw.Uniform(5, light.Intensity);
			_pointDraw.Uniform(6, _gBuffer.NormalDepth.Near);
			_pointDraw.Uniform(7, _gBuffer.NormalDepth.Far);
			_pointDraw.Uniform(8, light.SpecularColor);
			_pointDraw.Uniform(9, Vector.TransformCoordinate(position, camera.View));
			_pointDraw.Sampler(10, _gBuffer.DiffuseShininess.Texture, SamplerState.NearestClamp);
			_pointDraw.Sampler(11, _gBuffer.NormalDepth.Texture, SamplerState.NearestClamp);
			_cube.Draw(_pointDraw);
		}

		public void Visit(SpotLight light)
		{
			if (light.CastsShadows && DrawShadows) return;

			var camera = Context.Camera.Frustum;
			var frustum = light.Entity.Frustum;
			var world = light.Entity.Transform.World;
			var direction = Vector.TransformNormal(new Float3(0, 0, -1), world);

			// The light's inverse projection mirrors the cube, so its outside faces turn clockwise:
			// culling back faces keeps the far side of the volume.
			_cube.Use(_spotDraw, PolygonFace.Back);
			_spotDraw.Uniform(1, frustum.InverseProjection);
			_spotDraw.Uniform(2, world);
			_spotDraw.Uniform(3, camera.ViewProjection);
			_spotDraw.Uniform(4, light.Color);
			_spotDraw.Uniform(5, light.Intensity);
			_spotDraw.Uniform(6, _gBuffer.NormalDepth.Near);
			_spotDraw.Uniform(7, _gBuffer.NormalDepth.Far);
			_spotDraw.Uniform(8, light.SpecularColor);
			_spotDraw.Uniform(9, frustum.ZFar);
			_spotDraw.Uniform(10, camera.InverseView);
			_spotDraw.Uniform(11, frustum.ViewProjection);
			_spotDraw.Uniform(12, Vector.TransformCoordinate(light.Entity.Transform.AbsolutePosition, camera.View));
			_spotDraw.Uniform(13, Vector.Normalize(Vector.TransformNormal(direction, camera.View)));
			_spotDraw.Sampler(14, _gBuffer.DiffuseShininess.Texture, SamplerState.NearestClamp);
			_spotDraw.Sampler(15, _gBuffer.NormalDepth.Texture, SamplerState.NearestClamp);
			_cube.Draw(_spotDraw);
		}
	}
}
