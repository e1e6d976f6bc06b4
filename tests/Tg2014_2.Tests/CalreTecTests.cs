/*
 * Drives a CalreTec node through single frames, with a camera pushed on the render context, and
 * counts how many draws each bundled GL program gains in that frame. Each effect flag is then
 * checked by which programs it adds or drops, and a Probe child records the pass and camera the
 * node draws its children with. Two further tests check the packing helpers and frustum corners,
 * with plain numbers, against the rebuild the shaders' readers use.
 */
using System.Collections.Generic;
using System.Linq;
using Lorsara.CalreTec;
using Uno;
using Uno.Graphics;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;
using Uno.Scenes;
using Xunit;

namespace Tg2014_2.Tests
{
	public class CalreTecTests
	{
		// Records the pass and camera of every draw it receives.
		class Probe : Node
		{
			/// <summary>
			/// One entry is added per OnDraw, taken from the context at that moment, so a child
			/// drawn in several passes leaves several entries.
			/// </summary>
			public readonly List<(Pass Pass, Entity Camera)> Draws = new List<(Pass, Entity)>();

			protected override void OnDraw()
			{
				Draws.Add((Context.Pass, Context.Camera));
				base.OnDraw();
			}
		}

		/// <summary>
		/// These are registry indices whose entries are cast to GLProgram, and Frame reports the
		/// draw-count change of each.
		/// </summary>
		static readonly int[] Slots = { 36, 37, 39, 40, 41, 42, 43, 46, 47, 49 };

		static Entity Place(Component component, Float3 position)
		{
			// The Transform goes in before the component, so entity.Transform is non-null when
			// Position is set.
			var entity = new Entity();
			entity.Components.Add(new Transform());
			entity.Components.Add(component);
			entity.Transform.Position = position;
			return entity;
		}

		// Draws one frame as Scene1_App does and returns the draws each slot gained.
		static Dictionary<int, int> Frame(CalreTec root)
		{
			Boot.Run();
			// Draw counters on the shared programs only grow, so the frame's own draws are the
			// difference from this snapshot.
			var before = Slots.ToDictionary(s => s, s => ((GLProgram)BundleRegistry.Get(s)).Draws);
			var locked = FramebufferPool.LockedCount;
			// The camera entity is not in the scene. It sits at z = 10 with no rotation, so its
			// frustum looks down -Z toward the origin.
			Context.PushCamera(Place(new Frustum(60, 16f / 9f, 1, 100), new Float3(0, 0, 10)));
			root.Draw();
			Context.PopCamera();
			// Every framebuffer the frame locks from the pool must be released by the end of the
			// frame.
			Assert.Equal(locked, FramebufferPool.LockedCount);
			return Slots.ToDictionary(s => s, s => ((GLProgram)BundleRegistry.Get(s)).Draws - before[s]);
		}

		[Fact]
		public void GlowAndDepthOfFieldDrawOnlyWhenEnabledAndDisabledNodeDrawsPlainly()
		{
			Boot.Run();
			var root = new CalreTec();
			var probe = new Probe();
			root.Children.Add(probe);
			root.GEnabled = true;
			root.DOFEnabled = true;
			root.DOFPasses = 3;

			var on = Frame(root);
			Assert.Equal(3, on[46]);
			Assert.Equal(4, on[47]);
			Assert.Equal(6, on[49]);
			Assert.Contains(probe.Draws, d => d.Pass is EmissivePass);

			root.GEnabled = false;
			root.DOFEnabled = false;
			var off = Frame(root);
			Assert.Equal(0, off[46] + off[47] + off[49]);
			// With glow and depth of field both off, slot 39 still draws once per frame.
			Assert.Equal(1, off[39]);

			root.Enabled = false;
			probe.Draws.Clear();
			// A disabled node draws none of the listed programs and draws its children once, in
			// the current pass, which here is the default one.
			var plain = Frame(root);
			Assert.All(plain.Values, n => Assert.Equal(0, n));
			Assert.IsType<DefaultPass>(Assert.Single(probe.Draws).Pass);
		}

		[Fact]
		public void AmbientOcclusionAndItsBlurFollowTheirFlags()
		{
			Boot.Run();
			var root = new CalreTec();
			var on = Frame(root);
			Assert.Equal(1, on[36]);
			Assert.Equal(2, on[37]);

			// Both flags are cleared together, so this only shows that with both off neither
			// program draws.
			root.AOEnabled = false;
			root.BBEnabled = false;
			var off = Frame(root);
			Assert.Equal(0, off[36] + off[37]);
		}

		[Fact]
		public void BlitterFocusesAtTheFocusEntitysDistancePlusTheOffsetElseAtTheOffset()
		{
			Boot.Run();
			var root = new CalreTec();
			var blitter = (GLProgram)BundleRegistry.Get(39);
			root.DOFFocusOffset = -5;
			root.Focus = new Entity();
			root.Focus.Components.Add(new Transform());
			// The camera at z = 10 and the focus at z = -10 are 20 apart. With an offset of -5,
			// the blitter's value at name index 3 is 20 - 5 = 15.
			root.Focus.Transform.Position = new Float3(0, 0, -10);

			Frame(root);
			Assert.Equal(15f, (float)blitter.Values[3], 4);

			// Without a focus entity the offset is used alone, giving -5.
			root.Focus = null;
			Frame(root);
			Assert.Equal(-5f, (float)blitter.Values[3]);
		}

		[Fact]
		public void LightsRouteByShadowSettingEnvironmentMapAndEnabledFlag()
		{
			Boot.Run();
			var root = new CalreTec();
			var probe = new Probe();
			var spotFrustum = new Frustum(60, 1, 1, 50);
			var spot = Place(spotFrustum, new Float3(0, 20, 0));
			spot.Transform.Rotation = Quaternion.LookRotation(new Float3(0, -1, 0), new Float3(0, 0, 1));
			spot.Components.Add(new SpotLight { CastsShadows = true });
			root.Children.Add(probe);
			root.Children.Add(spot);
			root.Children.Add(Place(new PointLight(), new Float3(0, 4, 0)));
			root.Children.Add(Place(new PointLight { EnvironmentMap = new TextureCube(16) }, new Float3(4, 0, 0)));

			// With shadows on, the spot light's draw lands in slot 40. With LShadows off it moves
			// to slot 42, while slots 41 and 43 keep 2 and 1 draws either way.
			var shadows = Frame(root);
			Assert.Equal(1, shadows[40]);
			Assert.Equal(0, shadows[42]);
			Assert.Equal(2, shadows[41]);
			Assert.Equal(1, shadows[43]);
			// The shadow map is drawn by the scene in the CalreTec depth pass from the light.
			Assert.Contains(probe.Draws, d => d.Pass is Lorsara.CalreTec.DepthPass && d.Camera == spot);

			root.LShadows = false;
			var plain = Frame(root);
			Assert.Equal(0, plain[40]);
			Assert.Equal(1, plain[42]);
			Assert.Equal(2, plain[41]);
			Assert.Equal(1, plain[43]);

			root.LEnabled = false;
			var none = Frame(root);
			// With LEnabled off, none of the four light programs draws.
			Assert.Equal(0, none[40] + none[41] + none[42] + none[43]);
		}

		[Fact]
		public void PackingMatchesTheShadersReaders()
		{
			Assert.Equal(247f / 255f, BufferPacker.PackTwoFloats(0.5f, 1f), 6);

			// The G-buffer clear: normal from xy as the readers rebuild it, depth as z + w/255.
			var clear = BufferPacker.PackNormalDepth(new Float3(0, 0, 1), 0.99999f);
			// For the normal (0, 0, 1) the rebuilt v is (0, 0), which needs xy = 0.5, since v = xy
			// * 4 - 2.
			Assert.Equal(new Float2(0.5f, 0.5f), clear.XY);
			Assert.Equal(0.99999f, clear.Z + clear.W * 0.00392156839f, 5);

			var tilted = BufferPacker.PackNormalDepth(new Float3(0.6f, 0, 0.8f), 0.5f);
			// For (0.6, 0, 0.8): z = 1 - w/2 = 0.8 gives w = 0.4. Then v.x * sqrt(1 - 0.1) = 0.6
			// gives v.x of about 0.632, which is stored as x = (0.632 + 2) / 4, about 0.658.
			var v = tilted.XY * 4 - 2;
			var w = v.X * v.X + v.Y * v.Y;
			Assert.Equal(0.6f, v.X * Math.Sqrt(1 - w / 4), 5);
			Assert.Equal(0.8f, 1 - w / 2, 5);
			// Depth 0.5 splits into w = 0.5 and z = 0.5 - 0.5/255, so z + w/255 gives 0.5 again.
			Assert.Equal(0.5f - 0.5f / 255, tilted.Z, 5);
			Assert.Equal(0.5f, tilted.W, 5);
		}

		[Fact]
		public void FrustumCornersAreViewSpaceRowsOfTheNearAndFarPlanes()
		{
			// 90 degrees and aspect 2: the near plane at 1 spans x -2..2, y -1..1; at 10, ten times that.
			var projection = Matrix.PerspectiveRH(Math.PI / 2, 2, 1, 10);
			var corners = new FrustumCorners(Matrix.Invert(projection));

			// Corners run top-left, top-right, bottom-left, each with W exactly 1.
			AssertNear(new Float4(-2, 1, -1, 1), corners.NearCorners[0]);
			AssertNear(new Float4(2, 1, -1, 1), corners.NearCorners[1]);
			AssertNear(new Float4(-2, -1, -1, 1), corners.NearCorners[2]);
			// The far corners are the near ones scaled by 10, the far plane's distance over the
			// near plane's.
			AssertNear(new Float4(20, 10, -10, 1), corners.FarCorners[1]);
			AssertNear(new Float4(-20, -10, -10, 1), corners.FarCorners[2]);
		}

		static void AssertNear(Float4 expected, Float4 actual)
		{
			// XYZ may differ by under 1e-3 in distance, but W must be exactly 1. On failure the
			// message shows both positions.
			Assert.True(Vector.Length(expected.XYZ - actual.XYZ) < 1e-3f && actual.W == 1, expected.XYZ + " != " + actual.XYZ);
		}
	}
}
