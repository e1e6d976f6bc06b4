// Stand-in for the engine's application host: the frame loop the start class hands control to.
// Each frame advances the clock by a fixed 1/60 s (no sleeping), raises the keys read from standard
// input, then updates and draws, until the window is closed; then it prints how long it ran and
// how often each shader program was drawn.
using System;
using System.Globalization;
using Uno.Platform;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

namespace Uno
{
	public class Application
	{
		public static Application Current { get; private set; }

		public Window Window { get; private set; }
		public double FrameTime { get; private set; }
		public double FixedTime { get; private set; }
		public Float4 ClearColor { get; set; }

		public Application()
		{
			Current = this;
			Window = new Window();
			ClearColor = new Float4(0, 0, 0, 1);
		}

		public virtual void Update()
		{
		}

		public virtual void Draw()
		{
		}

		protected void Run()
		{
			Console.WriteLine("window \"" + Window.Title + "\", fullscreen " + Window.Fullscreen + ", pointer cursor " + Window.PointerCursor);
			int frames = 0;
			while (!Window.IsClosed)
			{
				frames++;
				FrameTime = FixedTime = frames / 60.0;
				Scenes.Context.FrameIndex++;
				Window.RaiseKeys();
				Update();
				Draw();
			}
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "closed after {0} frames ({1:F2} s)", frames, FrameTime));
			for (int slot = 0; slot < BundleRegistry.Count; slot++)
			{
				var program = BundleRegistry.Get(slot) as GLProgram;
				if (program != null && program.Draws > 0)
					Console.WriteLine("program " + slot + ": " + program.Draws + " draws");
			}
		}
	}
}
