using Lorsara.CalreTec.Geometry;
using Uno;
using Uno.Graphics;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;
using Uno.Scenes;

namespace Lorsara.CalreTec
{
	/// <summary>
	/// Adds spot lights that cast shadows. The scene is first drawn from the light into a shadow
	/// map of packed depth; the light's volume then lights only the pixels no nearer surface hides
	/// from it.
	/// </summary>
	internal class ShadowMapLightRenderer : ILightVisitor
	{
		const int ShadowMapSize = 1024;

		readonly GBuffer _gBuffer;
		readonly System.Action _drawScene;
		readonly DepthPass _depthPass;
		readonly Cube _cube;
		readonly GLDrawCall _draw;

		public ShadowMapLightRenderer(GBuffer gBuffer, System.Action drawScene)
		{
			_gBuffer = gBuffer;
			_drawScene = drawScene;
			_depthPass = new DepthPass();
			_cube = new Cube();
			_draw = new GLDrawCall((GLProgram)BundleRegistry.Get(40));
		}

		/// <summary>
		/// Point lights have no shadow map; the light renderer draws them.
		/// </summary>
		public void Visit(PointLight light)
		{
		}

		public void Visit(SpotLight light)
		{
			if (!light.CastsShadows) return;

			var camera = Context.Camera.Frustum;
			var frustum = light.Entity.Frustum;

			var shadowMap = FramebufferPool.Lock(ShadowMapSize, ShadowMapSize, Format.RGBA8888, true);
			Context.PushRenderTarget(shadowMap, true);
			// Cleared to the far plane, so where nothing is drawn nothing casts a shadow. Depth 1
			// would pack to 0, hence just under it.
			var far = BufferPacker.PackNormalDepth(new Float3(0, 0, 1), 0.99999f);
			Context.Clear(new Float4(0, 0, far.Z, far.W), 1);
			Context.PushPass(_depthPass);
			Context.PushCamera(light.Entity);
			_drawScene();
			// The light's matrices are taken while its map is the target, so a frustum that follows
			// the target's aspect matches the map it drew.
			var inverseProjection = frustum.InverseProjection;
			var viewProjection = frustum.ViewProjection;
			var view = frustum.View;
			Context.PopCamera();
			Context.PopPass();
			Context.PopRenderTarget();

			var shadowCorners = new FrustumCorners(inverseProjection);
			var world = light.Entity.Transform.World;
			var direction = Vector.TransformNormal(new Float3(0, 0, -1), world);
			// Packed depth keeps 16 bits over the light's depth range; the bias is a thousandth of
			// that range, so a surface does not shadow itself.
			var bias = (frustum.ZFar - frustum.ZNear) / 1000;

			// See LightRenderer: the mirrored volume keeps its far side by culling back faces.
			_cube.Use(_draw, PolygonFace.Back);
			_draw.Uniform(1, inverseProjection);
			_draw.Uniform(2, world);
			_draw.Uniform(3, camera.ViewProjection);
			_draw.Uniform(4, light.Color);
			_draw.Uniform(5, light.Intensity);
			_draw.Uniform(6, _gBuffer.NormalDepth.Near);
			_draw.Uniform(7, _gBuffer.NormalDepth.Far);
			_draw.Uniform(8, light.SpecularColor);
			_draw.Uniform(9, camera.InverseView);
			_draw.Uniform(10, viewProjection);
			_draw.Uniform(11, shadowCorners.NearCorners);
			_draw.Uniform(12, shadowCorners.FarCorners);
			_draw.Uniform(13, view);
			_draw.Uniform(14, bias);
			_draw.Uniform(15, frustum.ZFar);
			_draw.Uniform(16, Vector.TransformCoordinate(light.Entity.Transform.AbsolutePosition, camera.View));
			_draw.Uniform(17, Vector.Normalize(Vector.TransformNormal(direction, camera.View)));
			_draw.Sampler(18, _gBuffer.DiffuseShininess.Texture, SamplerState.NearestClamp);
			_draw.Sampler(19, _gBuffer.NormalDepth.Texture, SamplerState.NearestClamp);
			_draw.Sampler(20, shadowMap.ColorBuffer, SamplerState.NearestClamp);
			_cube.Draw(_draw);

			FramebufferPool.Release(shadowMap);
		}
	}
}
