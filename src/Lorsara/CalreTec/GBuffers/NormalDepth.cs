/*
 * Renders a normal-and-depth pass into a pooled RGBA8888 framebuffer and exposes its color texture
 * along with the camera's near and far frustum corners. Begin, End and EndFrame keep the same
 * lock, push, pop and release order as the diffuse buffer.
 */
using Lorsara.CalreTec.GBuffers;
using Uno;
using Uno.Graphics;
using Uno.Scenes;

namespace Lorsara.CalreTec.GBuffers
{
	internal class NormalDepth
	{
		NormalDepthPass _normalDepthPass;

		FrustumCorners _frustumCorners;

        public Float4x4 Near
		{
			get { return _frustumCorners.NearCorners; }
		}

        public Float4x4 Far
		{
			get { return _frustumCorners.FarCorners; }
		}

        public Texture2D Texture
		{
			get { return _framebuffer.ColorBuffer; }
		}

		Framebuffer _framebuffer;

		public NormalDepth()
		{
			_normalDepthPass = new NormalDepthPass();
		}

		public void Begin()
		{
			// The corners are rebuilt from the camera's inverse projection on each Begin, so Near
			// and Far follow the current frame's camera.
			_frustumCorners = new FrustumCorners(Context.Camera.Frustum.InverseProjection);

			_framebuffer = FramebufferPool.Lock(Format.RGBA8888, true);

			Context.PushPass(_normalDepthPass);
			Context.PushRenderTarget(_framebuffer, true);

			// Pixels that no draw touches keep a packed normal of (0,0,1) and a depth of 0.99999.
			Context.Clear(BufferPacker.PackNormalDepth(new Float3(0, 0, 1), 0.99999f), 1);
		}

		public void End()
		{
			Context.Flush();

			Context.PopRenderTarget();
			Context.PopPass();
		}

		public void EndFrame()
		{
			FramebufferPool.Release(_framebuffer);
		}

	}
}
