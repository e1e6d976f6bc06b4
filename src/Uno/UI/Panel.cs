/*
 * Lays out, draws and hit-tests trees of UI elements. Panel owns a lazily created child collection
 * and forwards style invalidation, initialization, measuring, arranging, drawing, hit testing,
 * updates and background-change notices to each child. StackPanel lines its children up along one
 * axis and skips drawing children that lie fully above or below the screen. Image sizes itself
 * from its texture's aspect ratio under a stretch mode and direction, then draws either a
 * nine-slice rectangle or a centred, clipped textured rectangle. LayerPanel draws every child but
 * the last into a pooled framebuffer and exposes that result as a background texture, which the
 * following child can read while it draws.
 */
using System;
using Uno.Designer;
using Uno.Graphics;
using Uno.Styling;
using Uno.Scenes;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

namespace Uno.UI
{
	/** A panel is a container for a set of child elements. */
	public class Panel : Control
	{
		/** The order in which the panel draws its children. */
	    [DesignerName("Draw order"), Extension, Group("Behavior")]
	    /** @group Behavior */
		public static StyleProperty<Panel, DrawOrder> DrawOrderProperty = new StyleProperty<Panel, DrawOrder>(DrawOrder.Forward, PropertyFlags.None, null);

		/// <summary>
		/// Stays null until Children is first read; HasChildren and DrawChildren read this field
		/// directly so they never allocate an empty collection.
		/// </summary>
		private NodeCollection<Element> children;

		/** Whether this panel has any children. */
		[Hide]
		public bool HasChildren
		{
			[Hide]
			get { return children == null ? false : children.Count > 0; }
		}
		/** The order in which the panel draws its children. */
		[Hide]
		public DrawOrder DrawOrder
		{
			[Hide]
			get {return GetValue(DrawOrderProperty);}
		}

		/** @hide */
		[Primary]
		public NodeCollection<Element> Children { [Primary] get { return children = children ?? new NodeCollection<Element>(this); } }

		protected override object GetClassDefaultValue( IStyleProperty prop )
		{
			// Defaults the panel colour to white with zero alpha, so a panel shows no fill unless
			// a style sets one; every other property falls through to the normal style lookup.
			if ( prop == Element.ColorProperty) return new Float4(1f, 1f, 1f, 0f );
			return Style.NoValue;
		}

		public override void InvalidateStyle()
		{
			base.InvalidateStyle();

			if ( HasChildren ) {
				// Guarded by HasChildren so invalidating an empty panel does not create its child
				// collection.
				for ( int i = 0; i < Children.Count; ++i ) Children[i].InvalidateStyle();
			}
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			if ( HasChildren ) {
				for ( int i = 0; i < Children.Count; ++i ) Children[i].Initialize();
			}
		}

		protected override Float2 MeasureOverride(Float2 availableSize, MeasureFlags flags)
		{
			// Children always get Fill, but the minimum-size flags pass through only on axes where
			// the panel has no explicit size. For example, incoming
			// UseMinimumHorizontal|UseMinimumVertical with Width set gives
			// Fill|UseMinimumVertical.
			MeasureFlags cflags = MeasureFlags.Fill;

			var FinalSize = base.MeasureOverride(availableSize, flags);

			if ( !HasValue( Element.WidthProperty ) ) cflags |= flags & MeasureFlags.UseMinimumHorizontal;
			if ( !HasValue( Element.HeightProperty ) ) cflags |= flags & MeasureFlags.UseMinimumVertical;

			for ( int i = 0; i < Children.Count; ++i ) Children[i].Measure( availableSize, cflags );

			// The panel's size comes only from the base measure; child sizes do not affect it.
			return FinalSize;
		}

		protected override Float2 ArrangeOverride(Float2 size)
		{
			if ( HasChildren ) {
				for ( int i = 0; i < Children.Count; ++i ) {
					// Each child keeps its own Position, shifted by the left and top padding, and
					// gets the panel's DesiredSize minus padding on both sides. For example,
					// desired (100,50) with padding (5,5,10,10) gives each child (85,35). The size
					// argument is not used.
					Children[i].Arrange( Children[i].Position + new Float2(Padding.X, Padding.Y), DesiredSize - new Float2( Padding.X, Padding.Y ) - new Float2( Padding.Z, Padding.W ));
				}
			}

			return DesiredSize;
		}

		protected void DrawChildren( Float2 origin )
		{
			if ( children == null ) return;
			if ( DrawOrder == DrawOrder.Forward ) {
				for ( int i = 0; i < children.Count; ++i )
				{
					children[i].Draw( origin );
				}
			}
			else {
				// Counts down from Count-1 to 0, so in reverse order the first child is drawn
				// last.
				for ( int i = children.Count; i-- > 0; )
				{
					children[i].Draw( origin );
				}
			}
		}

		protected override void OnDraw( Float2 origin )
		{
			base.OnDraw( origin );
			DrawChildren( origin );
		}

		private bool _childrenHitable = true;

		/** @hide */
		protected override void OnHitTest( HitTestArgs args )
		{
			// Children are tested in the opposite order to drawing, so the child drawn last is
			// tested first. The panel itself is tested only after its children, and only when
			// IsHitable is set.
			if ( IsChildrenHitable ) {
				if ( DrawOrder == DrawOrder.Forward ) {
					for ( int i = Children.Count; i-- > 0; ) Children[i].HitTest( args );
				} else {
					for ( int i = 0; i < Children.Count; ++i ) Children[i].HitTest(args);
				}
			}
			if ( IsHitable ) base.OnHitTest( args );
		}

		public override bool HitTest( Float2 c )
		{
			// A panel that is not hitable reports a miss whatever the point, even though its
			// children may still be hit through OnHitTest.
			return IsHitable ? base.HitTest( c ) : false;
		}

		protected override void OnUpdate()
		{
			// Does not call the base update, and reading Children here creates an empty collection
			// if none exists.
			for ( int i = 0; i < Children.Count; ++i ) Children[i].Update();
		}

		protected internal override void OnBackgroundChanged()
		{
			for ( int i = 0; i < Children.Count; ++i ) Children[i].OnBackgroundChanged();
		}

		/** Allow this panel itself to be hit tested by mouse events. */
		[DesignerName("Is hitable"), Group("Behavior")]
		public bool IsHitable { [DesignerName("Is hitable"), Group("Behavior")] get { return _IsHitable; } [DesignerName("Is hitable"), Group("Behavior")] set { _IsHitable = value; } }
		/// <summary>
		/// Defaults to false, so panels let hits pass through to their children unless this is
		/// turned on; children are hitable by default.
		/// </summary>
		[DesignerName("Is hitable"), Group("Behavior")]
		private bool _IsHitable;

		/** Allow child scenes to be hit tested by mouse events. They receive the global mouse coordinates as well as mouse coordinates relative to this scene. */
		[DesignerName("Is children hitable"), Group("Behavior")]
		public bool IsChildrenHitable { [DesignerName("Is children hitable"), Group("Behavior")] get { return _childrenHitable; } [DesignerName("Is children hitable"), Group("Behavior")] set { _childrenHitable = value; } }
	}

	public class StackPanel : Panel
	{
	    [DesignerName("Orientation"), Group("Layout"), Extension]
	    /** @group Layout */
		public static StyleProperty<StackPanel, Orientation> OrientationProperty = new StyleProperty<StackPanel, Orientation>(Orientation.Vertical, PropertyFlags.None, null);

		/** Direction in which the stack panel stacks its children. */
		[Hide]
		public Orientation Orientation
		{
			[Hide]
			get {return GetValue(OrientationProperty); }
		}

		/// <summary>
		/// Sums child sizes, margins included, along the stacking axis and keeps the largest size
		/// across it. For example, horizontal children of (30,10) and (20,25) give (50,25).
		/// </summary>
		private Float2 MeasureChildren( Float2 availableSize, MeasureFlags childFlags ) {
			Orientation orientation = Orientation;
			Float2 max = new Float2(0);
			for ( int i = 0; i < Children.Count; ++i ) {
				var c = Children[i];
				c.Measure(availableSize, childFlags);
				var desired = c.DesiredSizeWithMargin;
				if ( orientation == Orientation.Horizontal ) {
					max.X += desired.X;
					max.Y = Math.Max( max.Y, desired.Y );
				}
				else {
					max.X = Math.Max( max.X, desired.X );
					max.Y += desired.Y;
				}
			}
			return max;
		}

		/** @hide */
		protected override Float2 MeasureOverride(Float2 availableSize, MeasureFlags flags)
		{
			var orientation = Orientation;

			var cflags = flags;
			// Asks children for their minimum size along the stacking axis so they do not each
			// fill the whole stack direction; the other axis keeps the caller's flags.
			if ( orientation == Orientation.Horizontal ) cflags |= MeasureFlags.UseMinimumHorizontal;
			if ( orientation == Orientation.Vertical ) cflags |= MeasureFlags.UseMinimumVertical;

			Float2 max = new Float2(0);

			if ( HasChildren ) max = MeasureChildren( availableSize, cflags );

			return ApplyMinSize( availableSize, max, flags);
		}

		/** @hide */
		protected override void OnDraw( Float2 origin )
		{
			DrawElementRectangle( origin );

			var cull = 0;

			if (Children == null) return;

			// Screen height in layout units, so it can be compared with child positions that are
			// not scaled by the resolution multiplier.
			var ScreenHeight = Context.Viewport.Size.Y / Context.ResolutionMultiplier;

			for ( int i = 0; i < Children.Count; ++i ) {
				var w = Children[i];

				// Culling is vertical only. A child is skipped when its bottom edge is above the
				// top of the screen or its top edge is below the bottom. For example, with
				// origin.Y -200, a child at Y 100 with height 50 ends at -50 and is not drawn.
				if ( w.ActualPosition.Y + w.ActualSize.Y + origin.Y < 0 ) ++cull;
				else if ( w.ActualPosition.Y + origin.Y > ScreenHeight ) ++cull;
				else w.Draw(origin);
			}
		}

		/** @hide */
		protected override Float2 ArrangeOverride(Float2 availableSize)
		{
			Float2 childPos = new Float2(0);

			var orientation = Orientation;
			var origin = new Float2(Padding.X, Padding.Y);

			// Arranges within the smaller of the measured size and the offered size, per axis,
			// after removing padding on all four sides.
			availableSize = Math.Min(DesiredSize, availableSize) - new Float2( Padding.X, Padding.Y ) - new Float2( Padding.Z, Padding.W );

			if ( HasChildren ) {
				for ( int i = 0; i < Children.Count; ++i ) {
					var w = Children[i];

					var desiredSize = w.DesiredSizeWithMargin;

					if ( orientation == Orientation.Horizontal ) {
						// Horizontal stacking gives each child its own measured width and the full
						// available height, then advances the x offset by that width.
						w.Arrange( new Float2(childPos.X,0) + origin, new Float2(desiredSize.X, availableSize.Y));
						childPos.X += desiredSize.X;
						childPos.Y = Math.Max( childPos.Y, desiredSize.Y );
					}
					else {
						// Vertical stacking gives each child the full available width and its own
						// measured height, then advances the y offset by that height.
						w.Arrange( new Float2(0, childPos.Y) + origin, new Float2(availableSize.X, desiredSize.Y));
						childPos.Y += desiredSize.Y;
						childPos.X = Math.Max( childPos.X, desiredSize.X );
					}
				}
			}

			return DesiredSize;
		}
	}

	/** Available image stretch modes. */
	public enum StretchMode
	{
		/** No resizing is performed. */
		None,
		/** Image is resized isotropically to fit both horizontal and vertical lengths. */
		Uniform,
		/** Image is resized isotropically to fill as much space as possible. At least one visible length will exceed the size of the spawn box . */
		UniformToFill,
		/** Image is resized isotropically to fill as much space as possible and is sliced for each individual box to make proper UI elements. */
		Scale9
	}

	/** Resize direction. */
	public enum StretchDirection
	{
		/** Image is resized up or down. */
		Both,
		/** Image is only resized up. */
		UpOnly,
		/** Image is only resized down. */
		DownOnly
	}

	/** An image for User Interfaces. For non UI texture rendering see LineRect and Rect Shapes.*/
	[Designer.Spawns("texture2D","Texture")]
	public class Image : Element
	{
	    [DesignerName("Texture"), Group("Image"), Extension]
	    /** @group Image */
		public static StyleProperty<Image, Uno.Graphics.Texture2D> TextureProperty = new StyleProperty<Image, Uno.Graphics.Texture2D>(null, PropertyFlags.None, null);

	    [DesignerName("Stretch mode"), Group("Image"), Extension]
	    /** @group Image */
		public static StyleProperty<Image, StretchMode> StretchModeProperty = new StyleProperty<Image, StretchMode>(StretchMode.Uniform, PropertyFlags.None, null);

	    [DesignerName("Stretch Direction"), Group("Image"), Extension]
	    /** @group Image */
		public static StyleProperty<Image, StretchDirection> StretchDirectionProperty = new StyleProperty<Image, StretchDirection>(StretchDirection.Both, PropertyFlags.None, null);

	    /// <summary>
	    /// Defaults to 10 units on all four nine-slice edges.
	    /// </summary>
	    [Group("Image"), Extension]
	    /** @group Image */
		public static StyleProperty<Image, Float4> Scale9MarginProperty = new StyleProperty<Image, Float4>(new Float4(10f), PropertyFlags.None, null);

		/** The actual texture from which this image will sample.  */
		[Hide]
		public Uno.Graphics.Texture2D Texture
		{
			[Hide]
			get {return GetValue(TextureProperty);}
		}

		/** A stretch mode for resizing. */
		[Hide]
		public StretchMode StretchMode
		{
			[Hide]
			get { return GetValue(StretchModeProperty); }
		}

		/** Stretch up/down direction.  */
		[Hide]
		public StretchDirection StretchDirection
		{
			[Hide]
			get { return GetValue(StretchDirectionProperty); }
		}

		/** Scale9 margin for the element to be created */
		[Hide]
		public Float4 Scale9Margin
		{
			[Hide]
			get { return GetValue(Scale9MarginProperty); }
		}

		protected override bool PrefersCaching { get { return false; } }

		protected override Float2 MeasureOverride(Float2 availableSize, MeasureFlags flags)
		{
			var FinalSize = availableSize;
			// A missing texture measures as zero size.
			var TexSize = Texture == null ? new Float2(0) : (Float2)Texture.Size;
			var FitToMinH = (flags & MeasureFlags.UseMinimumHorizontal) == MeasureFlags.UseMinimumHorizontal;
			var FitToMinV = (flags & MeasureFlags.UseMinimumVertical) == MeasureFlags.UseMinimumVertical;

			// With both minimum flags the image asks for exactly its texture size.
			if ( FitToMinH && FitToMinV ) FinalSize = TexSize;
			else if ( FitToMinH ) {
				switch( StretchMode ) {
				case StretchMode.None:
					FinalSize.X = TexSize.X;
					break;
				case StretchMode.Scale9:
					FinalSize.X = TexSize.X;
					break;
				default:
					// Derives the width from the available height, keeping the texture's aspect
					// ratio. For example, a 200x100 texture with height 50 gives width 100; UpOnly
					// then raises it to 200. A zero-height texture yields 0 instead of dividing by
					// zero.
					FinalSize.X = TexSize.Y == 0 ? 0 : TexSize.X * availableSize.Y / TexSize.Y;
					switch( StretchDirection ) {
					case StretchDirection.UpOnly:
						FinalSize.X = Math.Max( FinalSize.X, TexSize.X );
						break;
					case StretchDirection.DownOnly:
						FinalSize.X = Math.Min( FinalSize.X, TexSize.X );
						break;
					}
					break;
				}
			}
			else if ( FitToMinV ) {
				switch( StretchMode ) {
				case StretchMode.None:
					FinalSize.Y = TexSize.Y;
					break;
				case StretchMode.Scale9:
					FinalSize.Y = TexSize.Y;
					break;
				default:
					// Same as the horizontal case with the axes swapped: the height follows the
					// available width at the texture's aspect ratio.
					FinalSize.Y = TexSize.X == 0 ? 0 : TexSize.Y * availableSize.X / TexSize.X;
					switch( StretchDirection ) {
					case StretchDirection.UpOnly:
						FinalSize.Y = Math.Max( FinalSize.Y, TexSize.Y );
						break;
					case StretchDirection.DownOnly:
						FinalSize.Y = Math.Min( FinalSize.Y, TexSize.Y );
						break;
					}
					break;
				}
			}

			return ApplyMinSize(availableSize, FinalSize, flags);
		}

		protected override Float2 ArrangeOverride(Float2 avsize)
		{
			Float2 FinalSize = DesiredSize;

			// One dimension is matched to the offered size and the other is rescaled from
			// DesiredSize to keep its proportions. For example, desired (100,50) fitted to height
			// 100 gives width 200, unless the stretch direction clamps it.
			if ( DesiredSize.Ratio < avsize.Ratio )
			{
				FinalSize.X = DesiredSize.X * avsize.Y / DesiredSize.Y;
				switch( StretchDirection ) {
				case StretchDirection.UpOnly:
					FinalSize.X = Math.Max( FinalSize.X, DesiredSize.X );
					break;
				case StretchDirection.DownOnly:
					FinalSize.X = Math.Min( FinalSize.X, DesiredSize.X );
					break;
				}
				FinalSize.Y = avsize.Y;
			}
			else
			{
				FinalSize.Y = DesiredSize.Y * avsize.X / DesiredSize.X;
				switch( StretchDirection ) {
				case StretchDirection.UpOnly:
					FinalSize.Y = Math.Max( FinalSize.Y, DesiredSize.Y );
					break;
				case StretchDirection.DownOnly:
					FinalSize.Y = Math.Min( FinalSize.Y, DesiredSize.Y );
					break;
				}
				FinalSize.X = avsize.X;
			}

			// An explicit Width or Height overrides the aspect-ratio result on that axis.
			if ( HasValue( Element.WidthProperty ) ) FinalSize.X = Width;
			if ( HasValue( Element.HeightProperty ) ) FinalSize.Y = Height;

			return FinalSize;
		}

		protected override void OnDraw( Float2 origin )
		{
			if ( Texture == null ) return;
			var brush = GetReadyBrush();
			if ( brush == null ) return;
			brush.TargetTexture = Texture;

			if ( StretchMode == StretchMode.Scale9 ) Uno.Drawing.Scale9Rectangle.Draw( origin, ActualSize, Texture.Size, brush, Scale9Margin );
			else
			{
				var ImageScale = CalculateScale();
				// Size of the texture on screen after scaling; it can exceed ActualSize, for
				// example under UniformToFill.
				var FinalSize = (Float2)Texture.Size*ImageScale;

				//stretch direction cliping solution:
				var xSide = Math.Min(FinalSize, ActualSize);
				var mod = Math.Max(ActualSize / 2 - xSide / 2, new Float2(0));

				Uno.Drawing.ImageRectangle.Draw( origin + mod, xSide, new Float2(0), xSide / FinalSize, brush);
			}
		}

		private Float2 CalculateScale()
		{
			// Scale per axis from the element's size to the texture size. The stretch direction
			// clamps each axis before the uniform modes combine them: Uniform takes the smaller
			// axis and UniformToFill the larger. For example, ActualSize (100,50) with a 200x200
			// texture gives (0.5,0.25), so Uniform is 0.25 and UniformToFill 0.5; with UpOnly both
			// axes first become 1.
			Float2 FinalScale = StretchMode == StretchMode.None
				? new Float2(1)
				: ActualSize / (Float2)Texture.Size;

			switch( StretchDirection ) {
			case StretchDirection.UpOnly:
				FinalScale = Math.Max( FinalScale, new Float2(1) );
				break;
			case StretchDirection.DownOnly:
				FinalScale = Math.Min( FinalScale, new Float2(1) );
				break;
			}

			switch( StretchMode ) {
			case StretchMode.Uniform:
				FinalScale = new Float2( Math.Min(FinalScale.X, FinalScale.Y) );
				break;
			case StretchMode.UniformToFill:
				FinalScale = new Float2( Math.Max(FinalScale.X, FinalScale.Y) );
				break;
			}

			return FinalScale;
		}
	}

	/** A Panel which will prerender children which have been invalidated and composites the rest of the children with a scene shader. */
	public class LayerPanel : Panel, IBackgroundProvider
	{
		/// <summary>
		/// Set only while OnDraw runs and reset to null at its end, so BackgroundTexture is null
		/// outside a draw.
		/// </summary>
		Texture2D _background = null;
		bool _backgroundChanged = false;

		IndexBuffer _blitIndexBuffer;
		VertexBuffer _blitVertexBuffer;
		GLDrawCall _blitDrawCall;

		Texture2D IBackgroundProvider.BackgroundTexture { get { return _background; } }
		bool IBackgroundProvider.BackgroundChanged { get { return _backgroundChanged; } }

		protected override IBackgroundProvider BackgroundProvider { get { return this; } }

		public LayerPanel()
		{
			InitDrawCalls();
		}

		void InitDrawCalls()
		{
			// Two triangles covering a unit quad whose four corners are the vertices below; each
			// vertex is two floats, hence the 8-byte stride in Blit.
			_blitIndexBuffer = new IndexBuffer( BufferConverters.ToBuffer( new ushort[] { 0, 1, 2, 2, 3, 0 } ), BufferUsage.Immutable );
			_blitVertexBuffer = new VertexBuffer( BufferConverters.ToBuffer( new Float2[] { new Float2(0, 0), new Float2(1, 0), new Float2(1, 1), new Float2(0, 1) } ), BufferUsage.Immutable );
			_blitDrawCall = new GLDrawCall( (GLProgram)BundleRegistry.Get(35) );
		}

		void Blit( Texture2D tex )
		{
			// Blends the texture over the current render target with standard source-alpha
			// blending and no depth test.
			_blitDrawCall.BlendEnabled = true;
			_blitDrawCall.BlendSrcRgb = BlendOperand.SrcAlpha;
			_blitDrawCall.BlendDstRgb = BlendOperand.OneMinusSrcAlpha;
			_blitDrawCall.BlendDstAlpha = BlendOperand.OneMinusSrcAlpha;
			_blitDrawCall.DepthTestEnabled = false;
			_blitDrawCall.LineWidth = 1f;
			_blitDrawCall.Use();
			_blitDrawCall.Attrib( 0, VertexAttributeType.Float2, _blitVertexBuffer, 8, 0 );
			_blitDrawCall.Sampler( 1, tex );
			_blitDrawCall.Draw( 6, IndexType.UShort, _blitIndexBuffer );
		}

		protected override void OnDraw( Float2 origin )
		{
			var FramebufferSize = ActualSize * AbsoluteZoom;
			var Empty = FramebufferPool.Lock( (int)FramebufferSize.X, (int)FramebufferSize.Y, Format.RGBA8888, true );
			Framebuffer Temp = null;

			// A second framebuffer is needed only when a child after the first is drawn in the
			// loop, which happens only with three or more children.
			if ( Children.Count > 2 ) Temp = FramebufferPool.Lock( (int)FramebufferSize.X, (int)FramebufferSize.Y, Format.RGBA8888, false );

			_background = null;
			_backgroundChanged = false;

			for ( var i = 0; i < Children.Count - 1; ++i )
			{
				var Child = Children[i];

				// Read before the child draws, so it reflects the child's state on entering this
				// frame.
				var ChildInvalid = Child.IsLayoutInvalid || Child.IsVisualInvalid;

				if ( i > 0 ) {
					// Empty is about to be cleared for this child, so the previous child's output
					// is first copied into Temp, and Temp becomes the background this child can
					// read.
					Context.PushRenderTarget( Temp, true);

					Blit( Empty.ColorBuffer );

					Context.PopRenderTarget();

					_background = Temp.ColorBuffer;
				}

				Context.PushRenderTarget( Empty, true );
				Context.Clear( new Float4(0,0,0,1), 1 );

				// Once any earlier child was invalid the flag stays set for the rest of the frame,
				// so every later child is invalidated and told its background changed.
				if ( _backgroundChanged ) {
					Child.InvalidateVisual();
					Child.OnBackgroundChanged();
				}

				Child.Draw( origin );

				Context.PopRenderTarget();

				if ( ChildInvalid ) _backgroundChanged = true;
			}

			if ( Children.Count > 0 ) {

				var Last = Children[ Children.Count - 1 ];

				// The contents of Empty are blitted into the panel's own render target; the last
				// child then draws directly on top, with that buffer as its background.
				Blit( Empty.ColorBuffer );

				_background = Empty.ColorBuffer;

				if ( _backgroundChanged ) {
					Last.OnBackgroundChanged();
					Last.InvalidateVisual();
				}

				Last.Draw( origin );
			}

			_background = null;

			// Both pooled framebuffers go back to the pool every frame; Temp is released only if
			// it was locked.
			FramebufferPool.Release( Empty );
			if ( Temp != null ) FramebufferPool.Release( Temp );
		}
	}
}
