/*
 * Runs the demo end to end and piece by piece. One test runs Main with an Escape line, and another
 * ties the music to a timeline and the window. Three tests cover particle modifiers that write
 * into CubeLiquidSimulation's static position and velocity arrays. The last two cover colour
 * writes per pass for scene nodes. Most tests call Boot.Run before building objects or fetching
 * programs from BundleRegistry. Because the particle arrays are static, values one test writes
 * stay visible to later tests.
 */
using Uno;
using Uno.BundleAccess.Generated;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;
using Uno.Scenes;
using Xunit;
using Lorsara.CalreTec;

namespace Tg2014_2.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainRunsTheDemoUntilEscapeClosesIt()
		{
			// The input is a single Escape line, after which the run must report an open window,
			// started music, a close and a line for program 65.
			var output = Boot.RunMain("Escape\n");

			Assert.Contains("window \"Broken by design - WYSIWYG(2014)\", fullscreen True, pointer cursor None", output);
			Assert.Contains("music playing from 0.00 s", output);
			// The frame count is the first word after "closed after ", so "closed after 12 ..."
			// gives 12.
			var frames = int.Parse(output.Split("closed after ")[1].Split(' ')[0]);
			Assert.InRange(frames, 1, 1439);
			Assert.Contains("program 65: ", output);
		}

		[Fact]
		public void MusicPlaysFromTheTimelinesTimeAndItsEndClosesTheWindow()
		{
			Boot.Run();
			var app = new Application();
			// Console output is sent to a StringWriter only around the ticks, so the music's start
			// message can be compared on its own.
			var stdout = System.Console.Out;
			var output = new System.IO.StringWriter();
			System.Console.SetOut(output);
			var music = new Music();
			// The timeline has length 1, so two ticks of 0.5 reach its end, and only the second
			// tick closes the window.
			var timeline = new Animation(1);
			music.Animation = timeline;
			timeline.Start();
			timeline.Tick(0.5);
			Assert.False(app.Window.IsClosed);
			timeline.Tick(0.5);
			System.Console.SetOut(stdout);

			Assert.Equal("music playing from 0.00 s", output.ToString().Trim());
			Assert.True(app.Window.IsClosed);
		}

		[Fact]
		public void SolidModifierPlacesEachParticleOnItsMirroredScaledPoint()
		{
			Boot.Run();
			var blob = new ParticleBlob(AppBundle.Source.One);
			// The offset (1, 2, 3) is added to X and Y and subtracted from Z before the 1.3 scale,
			// so a point at (0, 0, 0) would land at (1.3, 2.6, -3.9).
			new ParticleBlobSolidModifier(blob, new Float3(1, 2, 3)).DoParticleModifying(null, 1, 1);

			var p = blob.positions[1];
			Assert.Equal(new Float3(p.X + 1, p.Y + 2, p.Z - 3) * 1.3f, CubeLiquidSimulation.positions[1]);
		}

		[Fact]
		public void BlobModifierEasesTowardsItsPointAndStopsWithinOneHundredth()
		{
			Boot.Run();
			var blob = new ParticleBlob(AppBundle.Source.Two);
			var goal = blob.positions[0] * new Float3(1, 1, -1);
			// An offset of 0.005 on X is inside the 0.01 stop distance, so this particle must stay
			// put and its velocity must be zeroed.
			var near = blob.positions[1] * new Float3(1, 1, -1) + new Float3(0.005f, 0, 0);
			CubeLiquidSimulation.positions[0] = goal + new Float3(1, 0, 0);
			CubeLiquidSimulation.positions[1] = near;
			var modifier = new ParticleBlobModifier(blob, new Float3(0));

			modifier.DoParticleModifying(null, 0.1f, 1);

			// At distance 1 the speed is 10 * (1/4 + 0.1) = 3.5, so 0.1 s moves it 0.35 closer.
			Assert.Equal(goal.X + 0.65f, CubeLiquidSimulation.positions[0].X, 4);
			Assert.Equal(near, CubeLiquidSimulation.positions[1]);
			Assert.Equal(new Float3(0), CubeLiquidSimulation.velocities[1]);
		}

		[Fact]
		public void PerlinModifierKeepsUnitVelocity()
		{
			// The velocity has length 5 going in, and only its length coming out is checked.
			CubeLiquidSimulation.velocities[2] = new Float3(0, 3, 4);
			new ParticlePerlinModifier().DoParticleModifying(null, 0.5f, 1);

			Assert.Equal(1, Vector.Length(CubeLiquidSimulation.velocities[2]), 4);
		}

		[Fact]
		public void SceneDepthPassWritesNoColourAndTheDefaultPassAfterItDoes()
		{
			Boot.Run();
			// lightEnt is set, with a Transform, because the last test shows the simulation draws
			// nothing without it.
			var simulation = new CubeLiquidSimulation { lightEnt = new Entity() };
			simulation.lightEnt.Components.Add(new Transform());
			var camera = new Entity();
			camera.Components.Add(new Transform());
			camera.Components.Add(new Frustum(60, 1, 1, 100));
			Context.PushCamera(camera);

			// Each node is paired with the registry slot of the program it draws with. Inside a
			// DepthPass, red and alpha writes must be off. The draw after the pass is popped must
			// write all four channels.
			foreach (var (node, slot) in new (Node, int)[] { (new Scenery(), 59), (new skybox(), 68), (simulation, 65) })
			{
				var program = (GLProgram)BundleRegistry.Get(slot);
				Context.PushPass(new Uno.Scenes.DepthPass());
				node.Draw();
				Context.PopPass();
				Assert.False(program.LastDraw.WriteRed || program.LastDraw.WriteAlpha);

				node.Draw();
				Assert.IsType<DefaultPass>(Context.Pass);
				Assert.True(program.LastDraw.WriteRed && program.LastDraw.WriteGreen && program.LastDraw.WriteBlue && program.LastDraw.WriteAlpha);
			}
			Context.PopCamera();
		}

		[Fact]
		public void SimulationWithoutLightEntityDrawsNothing()
		{
			Boot.Run();
			// Draws is read before and after, so the check is that the count did not change, not
			// that it is zero.
			var program = (GLProgram)BundleRegistry.Get(65);
			var simulation = new CubeLiquidSimulation();
			var camera = new Entity();
			camera.Components.Add(new Transform());
			camera.Components.Add(new Frustum(60, 1, 1, 100));
			var draws = program.Draws;

			Context.PushCamera(camera);
			Context.PushPass(new DiffuseShininessPass());
			simulation.Draw();
			Context.PopPass();
			Context.PopCamera();

			Assert.Equal(draws, program.Draws);
		}
	}
}
