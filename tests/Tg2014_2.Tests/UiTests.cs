/*
 * Checks the UI layer's layout, drawing, hit testing and event routing on small element trees.
 * Sized gives an element fixed dimensions, and Layout measures with MeasureFlags.Fill and then
 * arranges at the origin, so every expected position is relative to the given area. Events are
 * checked through per-element handler logs built by Watch. Drawing is checked through running
 * counters (RoundedRectangle.Draws, Compositor draws, program draws) that are read before each
 * draw, so earlier tests do not affect the result. Input.FocusedObject is shared across tests and
 * is cleared in the constructor.
 */
using System.Collections.Generic;
using Uno;
using Uno.Drawing;
using Uno.Graphics;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;
using Uno.UI;
using Xunit;

namespace Tg2014_2.Tests
{
	public class UiTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so clearing focus here stops an element
		/// focused in one test from receiving another test's key events.
		/// </summary>
		public UiTests()
		{
			Input.FocusedObject = null;
		}

		/// <summary>
		/// Width and height are set as properties, so alignment and margin still decide where this
		/// fixed box sits in its slot.
		/// </summary>
		static Element Sized(float width, float height)
		{
			var e = new Element();
			e.SetValue(Element.WidthProperty, width);
			e.SetValue(Element.HeightProperty, height);
			return e;
		}

		/// <summary>
		/// Measure runs before Arrange, which then places the element in the box from (0, 0) to
		/// size.
		/// </summary>
		static void Layout(Element root, Float2 size)
		{
			root.Measure(size, MeasureFlags.Fill);
			root.Arrange(new Float2(0), size);
		}

		// A root stack laid out on the back buffer, drawn, hit-tested and clicked.
		[Fact]
		public void StackOnTheBackBufferLaysOutDrawsAndRoutesAPointerDown()
		{
			var root = new StackPanel();
			root.SetValue(Element.PaddingProperty, new Float4(10f));
			var top = Sized(200f, 60f);
			top.SetValue(Element.MarginProperty, new Float4(5f));
			top.HorizontalAlignment = HorizontalAlignment.Center;
			var rest = new Element();
			root.Children.Add(top);
			root.Children.Add(rest);
			var log = new List<string>();
			top.PointerDown += (s, a) => log.Add("top");
			root.PointerDown += (s, a) => log.Add("root");
			var rects = RoundedRectangle.Draws;

			// Draw lays out the root itself, and the expected numbers fit a 1280-wide area. Top's
			// slot is 1260 wide minus 10 of margin, so centred it starts at 10 + 5 + (1250 - 200)
			// / 2 = 540.
			root.Draw();

			Assert.Equal(new Float2(540f, 15f), top.ActualPosition);
			Assert.Equal(new Float2(200f, 60f), top.ActualSize);
			// A stretched child in a vertical stack is measured to its minimum height.
			Assert.Equal(new Float2(10f, 80f), rest.ActualPosition);
			Assert.Equal(new Float2(1260f, 0f), rest.ActualSize);
			Assert.Equal(rects + 2, RoundedRectangle.Draws);

			// The point (600, 40) lies inside top, which covers x 540 to 740 and y 15 to 75. The
			// down raised on top bubbles, so top's handler runs before root's.
			var hit = new HitTestArgs(new Float2(600f, 40f));
			root.HitTest(hit);
			Assert.Equal(new Element[] { top }, hit.Hits);
			hit.Hits[0].RaiseEvent(new PointerDownArgs());
			Assert.Equal(new[] { "top", "root" }, log);
		}

		[Theory]
		[InlineData(HorizontalAlignment.Left, VerticalAlignment.Top, 10f, 10f)]
		[InlineData(HorizontalAlignment.Center, VerticalAlignment.Center, 100f, 75f)]
		[InlineData(HorizontalAlignment.Right, VerticalAlignment.Bottom, 190f, 140f)]
		[InlineData(HorizontalAlignment.Stretch, VerticalAlignment.Stretch, 100f, 75f)]
		public void ExplicitSizeIsPlacedByAlignmentInsideTheMargin(HorizontalAlignment h, VerticalAlignment v, float x, float y)
		{
			var e = Sized(100f, 50f);
			e.SetValue(Element.MarginProperty, new Float4(10f));
			e.HorizontalAlignment = h;
			e.VerticalAlignment = v;

			// With margin 10 in 300 by 200, the slot is 280 by 180. Centring gives 10 + (280 -
			// 100) / 2 = 100 and 10 + (180 - 50) / 2 = 75, and Stretch with an explicit size lands
			// in the same place.
			Layout(e, new Float2(300f, 200f));

			Assert.Equal(new Float2(x, y), e.ActualPosition);
			Assert.Equal(new Float2(100f, 50f), e.ActualSize);
		}

		[Fact]
		public void CenterShiftsWiderContentLeftButStretchDoesNot()
		{
			var center = Sized(400f, 50f);
			center.HorizontalAlignment = HorizontalAlignment.Center;
			var stretch = Sized(400f, 50f);

			// Centring 400 in 300 gives (300 - 400) / 2 = -50, while the stretched element keeps X
			// at 0.
			Layout(center, new Float2(300f, 200f));
			Layout(stretch, new Float2(300f, 200f));

			Assert.Equal(-50f, center.ActualPosition.X);
			Assert.Equal(0f, stretch.ActualPosition.X);
		}

		[Fact]
		public void StretchFillsTheSlotAndAlignedContentTakesMinimumPlusPadding()
		{
			var fill = new Element();
			fill.SetValue(Element.MarginProperty, new Float4(10f));
			var small = new Element();
			small.HorizontalAlignment = HorizontalAlignment.Center;
			small.VerticalAlignment = VerticalAlignment.Center;
			small.SetValue(Element.MinWidthProperty, 30f);
			small.SetValue(Element.MinHeightProperty, 20f);
			small.SetValue(Element.PaddingProperty, new Float4(5f));

			// fill stretches to 300 - 20 by 200 - 20. small measures to its minimum plus padding,
			// 30 + 10 by 20 + 10, then centres at (300 - 40) / 2 = 130 and (200 - 30) / 2 = 85.
			Layout(fill, new Float2(300f, 200f));
			Layout(small, new Float2(300f, 200f));

			Assert.Equal(new Float2(10f, 10f), fill.ActualPosition);
			Assert.Equal(new Float2(280f, 180f), fill.ActualSize);
			Assert.Equal(new Float2(40f, 30f), small.ActualSize);
			Assert.Equal(new Float2(130f, 85f), small.ActualPosition);
		}

		[Fact]
		public void CollapsedChildTakesNoSpaceNotEvenItsMargin()
		{
			var stack = new StackPanel();
			var a = Sized(10f, 20f);
			var b = Sized(10f, 20f);
			b.SetValue(Element.MarginProperty, new Float4(10f));
			b.SetValue(Element.VisibilityProperty, Visibility.Collapsed);
			var c = Sized(10f, 20f);
			stack.Children.Add(a);
			stack.Children.Add(b);
			stack.Children.Add(c);

			// c sits at 20, directly after a, so neither b's size nor its margin of 10 on each
			// side adds any space.
			Layout(stack, new Float2(100f, 100f));

			Assert.Equal(new Float2(0f), b.DesiredSize);
			Assert.Equal(new Float2(0f), b.ActualSize);
			Assert.Equal(20f, c.ActualPosition.Y);
		}

		[Fact]
		public void StackPanelAddsAlongItsAxisAndTakesTheMaximumAcross()
		{
			foreach (var orientation in new[] { Orientation.Horizontal, Orientation.Vertical })
			{
				var stack = new StackPanel();
				stack.SetValue(StackPanel.OrientationProperty, orientation);
				stack.HorizontalAlignment = HorizontalAlignment.Left;
				stack.VerticalAlignment = VerticalAlignment.Top;
				var a = Sized(30f, 10f);
				var b = Sized(20f, 40f);
				stack.Children.Add(a);
				stack.Children.Add(b);

				// Horizontal gives 30 + 20 wide by 40 high, so a, which is 10 high, sits at (40 -
				// 10) / 2 = 15. Vertical gives 30 wide by 10 + 40 high, so b, which is 20 wide,
				// sits at (30 - 20) / 2 = 5.
				Layout(stack, new Float2(500f, 500f));

				// Each child is centred across the axis in a slot as wide as the widest child.
				if (orientation == Orientation.Horizontal)
				{
					Assert.Equal(new Float2(50f, 40f), stack.DesiredSize);
					Assert.Equal(new Float2(0f, 15f), a.ActualPosition);
					Assert.Equal(new Float2(30f, 0f), b.ActualPosition);
				}
				else
				{
					Assert.Equal(new Float2(30f, 50f), stack.DesiredSize);
					Assert.Equal(new Float2(0f, 0f), a.ActualPosition);
					Assert.Equal(new Float2(5f, 10f), b.ActualPosition);
				}
			}
		}

		/// <summary>
		/// H asks for the minimum width and V for the minimum height. An axis without its flag
		/// takes the available size, as the 100 and 400 in the rows below show.
		/// </summary>
		const MeasureFlags H = MeasureFlags.UseMinimumHorizontal;
		const MeasureFlags V = MeasureFlags.UseMinimumVertical;

		// The texture is 200x100.
		[Theory]
		[InlineData(StretchMode.Uniform, StretchDirection.Both, H | V, 100f, 100f, 200f, 100f)]
		[InlineData(StretchMode.None, StretchDirection.Both, V, 100f, 300f, 100f, 100f)]
		[InlineData(StretchMode.Scale9, StretchDirection.Both, V, 100f, 300f, 100f, 100f)]
		[InlineData(StretchMode.Uniform, StretchDirection.Both, V, 100f, 300f, 100f, 50f)]
		[InlineData(StretchMode.UniformToFill, StretchDirection.UpOnly, V, 100f, 300f, 100f, 100f)]
		[InlineData(StretchMode.Uniform, StretchDirection.DownOnly, H, 300f, 400f, 200f, 400f)]
		[InlineData(StretchMode.None, StretchDirection.Both, H, 300f, 50f, 200f, 50f)]
		public void ImageMeasuresFromItsTextureByStretchMode(StretchMode mode, StretchDirection direction, MeasureFlags flags, float availX, float availY, float x, float y)
		{
			// For the 2:1 texture, Uniform with width fixed at 100 gives height 50, while None and
			// Scale9 keep the texture's height of 100. UpOnly keeps scale 1 rather than shrink,
			// giving 100. DownOnly with height fixed at 400 keeps width 200 rather than grow to
			// 800.
			var image = new Image();
			image.SetValue(Image.TextureProperty, new Texture2D(new Int2(200, 100)));
			image.SetValue(Image.StretchModeProperty, mode);
			image.SetValue(Image.StretchDirectionProperty, direction);

			image.Measure(new Float2(availX, availY), flags);

			Assert.Equal(new Float2(x, y), image.DesiredSize);
		}

		[Fact]
		public void ImageFitsItsAspectInsideTheSlotAndMeasuresZeroWithoutTexture()
		{
			var wide = new Image();
			wide.SetValue(Image.TextureProperty, new Texture2D(new Int2(200, 100)));
			// The image is measured at the texture's own 200 by 100, then arranged into 100 by
			// 100, where it keeps its 2:1 aspect as 100 by 50.
			wide.Measure(new Float2(100f, 100f), H | V);
			wide.Arrange(new Float2(0), new Float2(100f, 100f));
			Assert.Equal(new Float2(100f, 50f), wide.ActualSize);

			var empty = new Image();
			// Without a texture, the flagged axis measures 0 and the other axis takes the
			// available size.
			empty.Measure(new Float2(100f, 300f), V);
			Assert.Equal(new Float2(100f, 0f), empty.DesiredSize);
			empty.Measure(new Float2(100f, 300f), H);
			Assert.Equal(new Float2(0f, 300f), empty.DesiredSize);
		}

		[Fact]
		public void PanelHitTestsTopmostChildFirstAndItselfOnlyWhenHitable()
		{
			var panel = new Panel();
			var a = new Element();
			var b = new Element();
			panel.Children.Add(a);
			panel.Children.Add(b);
			Layout(panel, new Float2(100f, 100f));
			var point = new Float2(50f, 50f);

			var forward = new HitTestArgs(point);
			// Both children fill the panel, so both are hit. Forward order reports the last child
			// first, and Backward reverses that.
			panel.HitTest(forward);
			panel.SetValue(Panel.DrawOrderProperty, DrawOrder.Backward);
			var backward = new HitTestArgs(point);
			panel.HitTest(backward);
			// With the panel hitable and its children not, only the panel itself is reported.
			panel.IsHitable = true;
			panel.IsChildrenHitable = false;
			var self = new HitTestArgs(point);
			panel.HitTest(self);

			Assert.Equal(new[] { b, a }, forward.Hits);
			Assert.Equal(new[] { a, b }, backward.Hits);
			Assert.Equal(new Element[] { panel }, self.Hits);
		}

		/// <summary>
		/// Returning true consumes the pointer down before any handler on the element or its
		/// parents runs.
		/// </summary>
		class Consuming : Behavior
		{
			public override bool OnPointerDown(PointerDownArgs args) { return true; }
		}

		/// <summary>
		/// Returns a separate log per element, so a test can see which events reached which element
		/// and in what order.
		/// </summary>
		static List<string> Watch(Element e, string name)
		{
			var log = new List<string>();
			e.PointerDown += (s, a) => log.Add(name + " down");
			e.KeyDown += (s, a) => log.Add(name + " key");
			e.GotFocus += (s, a) => log.Add(name + " got");
			e.LostFocus += (s, a) => log.Add(name + " lost");
			return log;
		}

		[Fact]
		public void BehaviourConsumesAndDisabledElementsOnlyBubble()
		{
			var parent = new Panel();
			var child = new Element();
			parent.Children.Add(child);
			var parentLog = Watch(parent, "parent");
			var childLog = Watch(child, "child");

			child.SetValue(Element.BehaviorProperty, new Consuming());
			child.RaiseEvent(new PointerDownArgs());
			Assert.Empty(childLog);
			Assert.Empty(parentLog);

			child.SetValue(Element.BehaviorProperty, null);
			// A disabled child skips its own handlers, but the event still bubbles to the parent.
			child.SetValue(Element.IsEnabledProperty, false);
			child.RaiseEvent(new PointerDownArgs());
			Assert.Empty(childLog);
			Assert.Equal(new[] { "parent down" }, parentLog);

			// IsEnabled is inherited, so a disabled parent disables a child that sets nothing.
			var other = new Element();
			parent.Children.Add(other);
			parent.SetValue(Element.IsEnabledProperty, false);
			Assert.False(other.IsEnabled);
		}

		[Fact]
		public void KeyEventsReachOnlyTheFocusedElementAndFocusMovesLostThenGot()
		{
			var parent = new Panel();
			var a = new Element();
			var b = new Element();
			parent.Children.Add(a);
			parent.Children.Add(b);
			var parentLog = Watch(parent, "parent");
			var log = Watch(a, "a");
			b.GotFocus += (s, e) => log.Add("b got");

			// Before focus, the key event reaches no handler, so a's log starts with its focus.
			a.RaiseEvent(new KeyDownArgs());
			a.Focus();
			a.RaiseEvent(new KeyDownArgs());
			// Moving focus raises a's lost before b's got, and both bubble to the parent.
			b.Focus();

			Assert.Equal(new[] { "a got", "a key", "a lost", "b got" }, log);
			// Focus events bubble; the unfocused parent's key handler never runs.
			Assert.Equal(new[] { "parent got", "parent lost", "parent got" }, parentLog);

			// A pointer down on a focus releaser drops the focus.
			b.RaiseEvent(new PointerDownArgs());
			Assert.Null(Input.FocusedObject);
		}

		[Fact]
		public void AlwaysCachingDrawsIntoTheCacheOnceAndCompositesEveryDraw()
		{
			var e = Sized(100f, 50f);
			e.SetValue(Element.CachingModeProperty, CachingMode.Always);
			// Both counters are read first because they keep counting across tests.
			var rects = RoundedRectangle.Draws;
			var composits = Compositor.Instance.Draws;

			// The first draw renders the rectangle into the cache and composites it, and the
			// second draw only composites.
			e.Draw();
			e.Draw();
			Assert.Equal(rects + 1, RoundedRectangle.Draws);
			Assert.Equal(composits + 2, Compositor.Instance.Draws);

			// Changing the colour invalidates the cache, so the next draw renders the rectangle
			// again.
			e.SetValue(Element.ColorProperty, new Float4(1f, 0f, 0f, 1f));
			e.Draw();
			Assert.Equal(rects + 2, RoundedRectangle.Draws);
		}

		[Fact]
		public void LayerPanelDrawsEachChildOverTheBlittedLayers()
		{
			// The blit program is the start class's slot 35.
			Boot.Run();
			var blit = (GLProgram)BundleRegistry.Get(35);
			var blits = blit.Draws;
			var layers = new LayerPanel();
			for (int i = 0; i < 3; ++i)
				layers.Children.Add(new Element());
			var rects = RoundedRectangle.Draws;
			// The pool's locked count must be back at its starting value after the draw, so every
			// framebuffer the layers lock is released by the end.
			var locked = FramebufferPool.LockedCount;

			layers.Draw();

			Assert.Equal(rects + 3, RoundedRectangle.Draws);
			// One copy of the first layer for the second child, and the final blit under the last.
			Assert.Equal(blits + 2, blit.Draws);
			// Layers are laid over by their alpha.
			Assert.Equal(BlendOperand.SrcAlpha, blit.LastDraw.BlendSrcRgb);
			Assert.Equal(BlendOperand.OneMinusSrcAlpha, blit.LastDraw.BlendDstRgb);
			Assert.Equal(BlendOperand.OneMinusSrcAlpha, blit.LastDraw.BlendDstAlpha);
			Assert.Equal(locked, FramebufferPool.LockedCount);
		}
	}
}
