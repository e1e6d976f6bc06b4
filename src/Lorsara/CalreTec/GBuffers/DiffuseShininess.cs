/*
 * Renders a pass into an RGBA8888 framebuffer locked from a pool and exposes its color buffer as
 * Texture. Begin locks the framebuffer, pushes the pass and target, and clears to the
 * application's clear color. End flushes, and EndFrame returns the framebuffer to the pool.
 */
using Lorsara.CalreTec.GBuffers;
using Uno;
using Uno.Graphics;
using Uno.Scenes;

namespace Lorsara.CalreTec.GBuffers
{
	internal class DiffuseShininess
	{
		DiffuseShininessPass _diffuseShininessPass;

        public Texture2D Texture
		{
			get { return _framebuffer.ColorBuffer; }
		}

        public Framebuffer Framebuffer
		{
			get { return _framebuffer; }
		}

		Framebuffer _framebuffer;

		public DiffuseShininess()
		{
			_diffuseShininessPass = new DiffuseShininessPass();
		}

		public void Begin()
		{
			_framebuffer = FramebufferPool.Lock(Format.RGBA8888, true);

			Context.PushPass(_diffuseShininessPass);
			Context.PushRenderTarget(_framebuffer, true);

			Context.Clear(Application.Current.ClearColor, 1);
		}

		public void End()
		{
			Context.Flush();

			// The target is popped before the pass, the reverse of Begin's push order.
			Context.PopRenderTarget();
			Context.PopPass();
		}

		public void EndFrame()
		{
			FramebufferPool.Release(_framebuffer);
		}
	}
}
