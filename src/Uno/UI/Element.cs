/*
 * Lays out, draws and routes input for one node of a UI tree, reading its settings from style
 * properties. Layout runs lazily: DrawInternal calls OnValidate, which calls Measure and then
 * Arrange, and Arrange ends in PerformPlacement, which stores ActualPosition and ActualSize. Style
 * changes, parent changes and placement changes set dirty flags, and InvalidateLayout and
 * InvalidateVisual copy those flags up to every ancestor so the root re-validates and redraws.
 * Drawing either calls OnDraw directly or renders into a pooled framebuffer, which is then
 * composited or handed to an Effect. Input enters through RaiseEvent, goes first to the attached
 * Behavior, then to the element's own handlers, and then bubbles to Parent.
 */
using System;
using Uno.Scenes;
using Uno.Drawing;
using Uno.Graphics;
using Uno.Designer;

namespace Uno.UI
{
	public class Element : Styling.Styleable, INode
	{
		/// <summary>
		/// Both values are written only by PerformPlacement, which runs at the end of Arrange, so
		/// they are stale until layout has run.
		/// </summary>
		[Hide] public Float2 ActualPosition { [Hide] get { return _actualPosition; } }
		[Hide] public Float2 ActualSize { [Hide] get { return _actualSize; } }
		
		Float2 _actualPosition;
		Float2 _actualSize;
		
		/// <summary>
		/// The designer range of 0.25 to 4 matches the clamp that AbsoluteZoom applies to the
		/// combined zoom.
		/// </summary>
		[Group("Layout")][DesignerName("Local Zoom")][Designer.Range(0.25f, 4f, 3)]
		[Designer.Extension]
		public static Styling.StyleProperty<Element, float> LocalZoomProperty = new Styling.StyleProperty<Element, float>(1f, Uno.Styling.PropertyFlags.None);
		[Hide]
		public float LocalZoom
		{
			[Hide]
			get
			{
				return this.GetValue(LocalZoomProperty);
			}
		}
		
		/// <summary>
		/// Multiplies this element's LocalZoom into the parent's already-clamped zoom, then clamps
		/// to 0.25..4 at every level. Example: parent 2 and local 3 give 6, which clamps to 4; a
		/// root with LocalZoom 0.1 gives 0.25.
		/// </summary>
		[Hide]
		public float AbsoluteZoom
		{
			[Hide]
			get
			{
				var local = LocalZoom;
					
				return (ParentElement != null) ? Math.Min(4f, Math.Max(0.25f, ParentElement.AbsoluteZoom * local)) : Math.Min(4f, Math.Max(0.25f, local));
			}
		}
		
		/// <summary>
		/// Holds the Context.FrameIndex of the last Update that ran. It starts at 0, so an Update
		/// made while the frame index is still 0 returns early.
		/// </summary>
		int frameIndex = 0;
		/// <summary>
		/// Set by OnAdded and cleared by OnRemoved, but only when the parent being removed is this
		/// one.
		/// </summary>
		INode _parent;
		[Hide]
		public Element ParentElement { get { return Parent as Element; } }
		protected override Styling.Styleable StyleParent { get { return Parent as Styling.Styleable; } }
		
		public virtual INode Parent
		{
			get { return _parent; }
		}
		
		[Group("Style")][DesignerName("Caching mode")]
		[Designer.Extension]
		public static Styling.StyleProperty<Element, CachingMode> CachingModeProperty = new Styling.StyleProperty<Element, CachingMode>(UI.CachingMode.Optimized, Uno.Styling.PropertyFlags.None);
		[Hide]
		public CachingMode CachingMode
		{
			[Hide]
			get
			{
				return this.GetValue(CachingModeProperty);
			}
		}
		/// <summary>
		/// Pooled framebuffer holding this element's pre-rendered content. ValidateVisualCache
		/// replaces it when the pixel size changes and extends its life by one frame on each use.
		/// </summary>
		internal Temporal<Framebuffer> _visualCache;
		/// <summary>
		/// Counts DrawInternal calls since the last InvalidateVisual. The default policy caches
		/// only when this is above 1, so an element must be drawn unchanged twice before it is
		/// cached.
		/// </summary>
		int _visualValidFrames;
		/// <summary>
		/// Both flags start true, so the first draw lays the element out and renders it.
		/// </summary>
		bool _visualDirty = true;
		bool _layoutDirty = true;
		
		public bool IsVisualInvalid { get { return _visualDirty; } }
		public bool IsLayoutInvalid { get { return _layoutDirty; } }
		
		/// <summary>
		/// Read only by the default caching rule in DrawInternal; CachingMode, effects and the size
		/// limits can override it.
		/// </summary>
		[Hide]
		protected virtual bool PrefersCaching { [Hide] get { return true; } }
		
		/// <summary>
		/// Used only on the root: the render-target size that layout last ran against. It starts at
		/// zero, so the first OnValidate records the size and lays the element out.
		/// </summary>
		Float2 cachedRenderTargetSize;
		
		[Group("Style")][DesignerName("Effect")]
		[Designer.Content][Designer.Extension][Designer.Inline]
		public static Styling.StyleProperty<Element, Effect> EffectProperty = new Styling.StyleProperty<Element, Effect>(null, global::Uno.Styling.PropertyFlags.Cache);
		[Hide]
		public Effect Effect
		{
			[Hide]
			get
			{
				return this.GetValue(EffectProperty);
			}
		}
		
		/// <summary>
		/// True only while ValidateVisualCache renders into the framebuffer, so OnDraw overrides
		/// can tell a cache pass from a direct draw.
		/// </summary>
		protected bool IsCaching { get; private set; }
		
		[Designer.Extension][DesignerName("Visibility")][Group("Layout")]
		public static Styling.StyleProperty<Element, Visibility> VisibilityProperty = new Styling.StyleProperty<Element, Visibility>(UI.Visibility.Visible, Uno.Styling.PropertyFlags.None);
		[Hide]
		public Visibility Visibility
		{
			[Hide]
			get
			{
				return this.GetValue(VisibilityProperty);
			}
		}
		
		[DesignerName("X")][Designer.Extension][Group("Layout")]
		public static Styling.StyleProperty<Element, float> XProperty = new Styling.StyleProperty<Element, float>(0f, Uno.Styling.PropertyFlags.None);
		[Hide]
		public float X
		{
			[Hide]
			get
			{
				return this.GetValue(XProperty);
			}
		}
		
		[Designer.Extension][DesignerName("Y")][Group("Layout")]
		public static Styling.StyleProperty<Element, float> YProperty = new Styling.StyleProperty<Element, float>(0f, Uno.Styling.PropertyFlags.None);
		[Hide]
		public float Y
		{
			[Hide]
			get
			{
				return this.GetValue(YProperty);
			}
		}
		
		[Hide]
		public Float2 Position
		{
			[Hide]
			get
			{
				return new Float2(X, Y);
			}
		}
		
		[DesignerName("Width")][Designer.Extension][Group("Layout")]
		public static Styling.StyleProperty<Element, float> WidthProperty = new Styling.StyleProperty<Element, float>(0f, Uno.Styling.PropertyFlags.None);
		[Hide]
		public float Width
		{
			[Hide]
			get
			{
				return this.GetValue(WidthProperty);
			}
		}
		
		[DesignerName("Height")][Designer.Extension][Group("Layout")]
		public static Styling.StyleProperty<Element, float> HeightProperty = new Styling.StyleProperty<Element, float>(0f, Uno.Styling.PropertyFlags.None);
		[Hide]
		public float Height
		{
			[Hide]
			get
			{
				return this.GetValue(HeightProperty);
			}
		}
		
		[Group("Layout")][DesignerName("Minimum width")][Designer.Extension]
		public static Styling.StyleProperty<Element, float> MinWidthProperty = new Styling.StyleProperty<Element, float>(0f, Uno.Styling.PropertyFlags.None);
		[Hide]
		public float MinWidth
		{
			[Hide]
			get
			{
				return this.GetValue(MinWidthProperty);
			}
		}
		
		[Group("Layout")][DesignerName("Minimum height")][Designer.Extension]
		public static Styling.StyleProperty<Element, float> MinHeightProperty = new Styling.StyleProperty<Element, float>(0f, Uno.Styling.PropertyFlags.None);
		[Hide]
		public float MinHeight
		{
			[Hide]
			get
			{
				return this.GetValue(MinHeightProperty);
			}
		}
		
		[Group("Layout")][DesignerName("Horizontal alignment")][Designer.Extension]
		public static Styling.StyleProperty<Element, HorizontalAlignment> HorizontalAlignmentProperty = new Styling.StyleProperty<Element, HorizontalAlignment>(UI.HorizontalAlignment.Stretch, Uno.Styling.PropertyFlags.None);
		[Hide]
		public HorizontalAlignment HorizontalAlignment
		{
			[Hide]
			get
			{
				return this.GetValue(HorizontalAlignmentProperty);
			}
			
			[Hide]
			set
			{
				this.SetValue(HorizontalAlignmentProperty, value);
			}
		}
		
		[Group("Layout")][DesignerName("Vertical alignment")][Designer.Extension]
		public static Styling.StyleProperty<Element, VerticalAlignment> VerticalAlignmentProperty = new Styling.StyleProperty<Element, VerticalAlignment>(UI.VerticalAlignment.Stretch, Uno.Styling.PropertyFlags.None);
		[Hide]
		public VerticalAlignment VerticalAlignment
		{
			[Hide]
			get
			{
				return this.GetValue(VerticalAlignmentProperty);
			}
			
			[Hide]
			set
			{
				this.SetValue(VerticalAlignmentProperty, value);
			}
		}
		
		[DesignerName("Margin")][Designer.Extension][Group("Layout")]
		public static Styling.StyleProperty<Element, Float4> MarginProperty = new Styling.StyleProperty<Element, Float4>(new Float4(0f), Uno.Styling.PropertyFlags.None);
		[Hide]
		public Float4 Margin
		{
			[Hide]
			get
			{
				return this.GetValue(MarginProperty);
			}
		}
		
		[Group("Layout")][DesignerName("Padding")][Designer.Extension]
		public static Styling.StyleProperty<Element, Float4> PaddingProperty = new Styling.StyleProperty<Element, Float4>(new Float4(0f), Uno.Styling.PropertyFlags.None);
		[Hide]
		public Float4 Padding
		{
			[Hide]
			get
			{
				return this.GetValue(PaddingProperty);
			}
		}
		
		/// <summary>
		/// Set only by Measure, and zero while the element is collapsed.
		/// </summary>
		[Hide]
		public Float2 DesiredSize
		{
			[Hide]
			get;
			[Hide]
			private set;
		}
		
		/// <summary>
		/// Example: DesiredSize (100,40) with Margin (5,5,10,10) gives (115,55). A collapsed
		/// element reports zero, whatever its margin.
		/// </summary>
		[Hide]
		protected internal Float2 DesiredSizeWithMargin
		{
			[Hide]
			get
			{
				var margin = Margin;
				
				if (Visibility == Visibility.Collapsed)
					return new Float2(0);
				
				return DesiredSize + new Float2(margin.X, margin.Y) + new Float2(margin.Z, margin.W);
			}
		}

		/// <summary>
		/// These hold the last arguments given to Measure and Arrange. While _layoutDirty is clear,
		/// a call with the same arguments does nothing.
		/// </summary>
		Float2 _measureSizeCache;
		MeasureFlags _measureFlagsCache;
		Float2 _positionCache;
		Float2 _arrangeSizeCache;
		
		[Hide]
		public bool IsFocused { [Hide] get { return Input.FocusedObject == this; } }
		
		public static Styling.StyleProperty<Element, bool> IsFocusReleaserProperty = new Styling.StyleProperty<Element, bool>(true, Uno.Styling.PropertyFlags.None);
		
		[Hide]
		public bool IsFocusReleaser
		{
			[Hide]
			get
			{
				return this.GetValue(IsFocusReleaserProperty);
			}
		}
		
		[Group("Behavior")][DesignerName("Is enabled")][Designer.Extension]
		public static Styling.StyleProperty<Element, bool> IsEnabledProperty = new Styling.StyleProperty<Element, bool>(true, Uno.Styling.PropertyFlags.Inherit);
		[Hide]
		public bool IsEnabled
		{
			[Hide]
			get
			{
				return this.GetValue(IsEnabledProperty);
			}
		}

		/// <summary>
		/// The change callback detaches the old behavior and attaches the new one on every
		/// assignment.
		/// </summary>
		[Group("Behavior")][DesignerName("Behavior")]
		[Designer.Extension][Designer.Inline]
		public static Styling.StyleProperty<Element, Behavior> BehaviorProperty = new Styling.StyleProperty<Element, Behavior>(null, Uno.Styling.PropertyFlags.Cache, BehaviorChangedInternal);
		[Hide]
		public Behavior Behavior
		{
			[Hide]
			get
			{
				return this.GetValue(BehaviorProperty);
			}
		}
		
		/// <summary>
		/// When true, RaiseEvent still runs local handlers for events already marked handled,
		/// instead of bubbling them straight past.
		/// </summary>
		protected virtual bool RaiseHandledEvents { get { return false; } }
		
		[Group("Style")][DesignerName("Color")]
		[Designer.Color][Designer.Extension]
		public static Styling.StyleProperty<Element, Float4> ColorProperty = new Styling.StyleProperty<Element, Float4>(new Float4(1f, 1f, 1f, 1f), Uno.Styling.PropertyFlags.None);
		[Hide]
		public Float4 Color
		{
			[Hide]
			get
			{
				return this.GetValue(ColorProperty);
			}
		}
		
		[Group("Style")][DesignerName("Brush")]
		[Designer.Inline][Designer.Extension]
		public static Styling.StyleProperty<Element, Brush> BrushProperty = new Styling.StyleProperty<Element, Brush>(null, Uno.Styling.PropertyFlags.Inherit);
		[Hide]
		public Brush Brush
		{
			[Hide]
			get
			{
				return this.GetValue(BrushProperty);
			}
		}
		
		/// <summary>
		/// One instance is shared by every element that has no Brush, so GetReadyBrush retargets it
		/// before each use.
		/// </summary>
		protected static Brush DefaultBrush = new Brush();
		
		[Group("Style")][DesignerName("Font")]
		[Designer.Extension]
		public static Styling.StyleProperty<Element, Font> FontProperty = new Styling.StyleProperty<Element, Font>(null, Uno.Styling.PropertyFlags.Inherit);
		[Hide]
		public Font Font
		{
			[Hide]
			get
			{
				return this.GetValue(FontProperty);
			}
		}
		
		[Group("Style")][DesignerName("Font size")][Designer.Extension]
		public static Styling.StyleProperty<Element, float> FontSizeProperty = new Styling.StyleProperty<Element, float>(12f, Uno.Styling.PropertyFlags.Inherit);
		[Hide]
		public float FontSize
		{
			[Hide]
			get
			{
				return this.GetValue(FontSizeProperty);
			}
		}
		
		[Group("Style")][DesignerName("Foreground color")][Designer.Color][Designer.Extension]
		public static Styling.StyleProperty<Element, Float4> ForegroundColorProperty = new Styling.StyleProperty<Element, Float4>(new Float4(1f, 1f, 1f, 1f), Uno.Styling.PropertyFlags.Inherit);
		[Hide]
		public Float4 ForegroundColor
		{
			[Hide]
			get
			{
				return this.GetValue(ForegroundColorProperty);
			}
		}
		
		/// <summary>
		/// Asks each ancestor in turn, so it returns whatever the nearest overriding ancestor
		/// provides; if no ancestor overrides it, the root returns null.
		/// </summary>
		protected virtual IBackgroundProvider BackgroundProvider
		{
			get
			{
				return (this.ParentElement != null) ? this.ParentElement.BackgroundProvider : null;
			}
		}
		
		public virtual void Initialize()
		{
			OnInitialize();
		}
		
		protected virtual void OnInitialize()
		{
		}
		
		/// <summary>
		/// Runs at most once per frame index, even when several paths call it in the same frame.
		/// The behavior updates before the element's own OnUpdate.
		/// </summary>
		public virtual void Update()
		{
			if (frameIndex == Context.FrameIndex)
				return;
			
			frameIndex = Context.FrameIndex;
			
			var behavior = this.Behavior;
			if (behavior != null)
				behavior.OnUpdate();
			
			OnUpdate();
		}
		
		protected virtual void OnUpdate()
		{
		}
		
		public virtual void FixedUpdate()
		{
		}
		
		/// <summary>
		/// X and Y only move the element, so they mark layout dirty and keep the rendered content.
		/// Any other property marks both layout and visual dirty before the base class handles it.
		/// </summary>
		protected override void OnStylePropertyChanged(object property)
		{
			if (property == XProperty)
				InvalidateLayout();
			else if (property == YProperty)
				InvalidateLayout();
			else
			{
				InvalidateLayout();
				InvalidateVisual();
			}
			
			base.OnStylePropertyChanged(property);
		}
		
		/// <summary>
		/// Invalidating layout and visual walks the flags up the new parent chain, so the new
		/// ancestors re-measure and redraw.
		/// </summary>
		protected virtual void OnAdded(INode parent)
		{
			_parent = parent;
			InvalidateLayout();
			InvalidateVisual();
			InvalidateStyle();
		}
		
		/// <summary>
		/// If the element has already been attached elsewhere, the current parent is kept and only
		/// style is refreshed. Layout and visual are invalidated while _parent still points at the
		/// old chain, so the old ancestors learn about the removal.
		/// </summary>
		protected virtual void OnRemoved(INode parent)
		{
			if (_parent == parent)
			{
				InvalidateLayout();
				InvalidateVisual();
				_parent = null;
			}
			
			InvalidateStyle();
		}
		
		void INode.OnAdded(INode parent) { OnAdded(parent); }
		void INode.OnRemoved(INode parent) { OnRemoved(parent); }
		
		/// <summary>
		/// Recursively undoes every ancestor's transform, then removes this element's offset and
		/// zoom. Example: a root with LocalZoom 2 at position (10,0) maps (30,20) to (15,10) -
		/// (5,0) = (10,10).
		/// </summary>
		public virtual Float2 FromAbsolute(Float2 absolutePoint)
		{
			return ((ParentElement != null) ? ParentElement.FromAbsolute(absolutePoint) : (absolutePoint / LocalZoom)) - _actualPosition / LocalZoom;
		}
		
		/// <summary>
		/// The inverse of FromAbsolute for the same chain. Example: a root with LocalZoom 2 at
		/// (10,0) maps (10,10) to (10,0) + (20,20) = (30,20).
		/// </summary>
		public virtual Float2 ToAbsolute(Float2 localPoint)
		{
			return _actualPosition + ((ParentElement != null) ? ParentElement.ToAbsolute(localPoint * LocalZoom) : localPoint * LocalZoom);
		}
		
		/// <summary>
		/// Visits only this element; with no visitor it returns false.
		/// </summary>
		public virtual bool Traverse(Predicate<INode> visit)
		{
			return (visit != null) ? visit(this) : false;
		}
		
		/// <summary>
		/// Resetting _visualValidFrames on this element and every ancestor drops them back to
		/// uncached drawing until they stay unchanged for two more frames.
		/// </summary>
		public void InvalidateVisual()
		{
			var node = this;
			while (node != null)
			{
				node._visualDirty = true;
				node._visualValidFrames = 0;
				node = node.ParentElement;
			}
		}
		
		/// <summary>
		/// Marks every ancestor as well, because OnValidate on the root checks only the root's own
		/// flag before running Measure and Arrange again.
		/// </summary>
		public void InvalidateLayout()
		{
			var node = this;
			while (node != null)
			{
				node._layoutDirty = true;
				node = node.ParentElement;
			}
		}

		void ValidateVisualCache()
		{
			// The cast truncates. Example: ActualSize.X 100.7 with multiplier 2 gives 201 pixels.
			var width = (int)(ActualSize.X * Context.ResolutionMultiplier);
			var height = (int)(ActualSize.Y * Context.ResolutionMultiplier);
			
			if (_visualCache != null)
			{
				// Only a live buffer of the wrong size is killed here; an expired buffer is
				// replaced by the next check.
				if (_visualCache.HasObject)
				if (_visualCache.Object.Size.X != width ||
				    _visualCache.Object.Size.Y != height)
				{
					_visualCache.Kill();
					_visualCache = null;
				}
			}

			// A freshly obtained buffer has no content for this element, so the element is forced
			// to redraw into it.
			if ((_visualCache == null) || !_visualCache.HasObject)
			{
				_visualCache = FramebufferPool.GetTemporal(width, height);
				_visualDirty = true;
			}
			
			if (_visualDirty)
			{
				_visualDirty = false;
				
				Context.PushRenderTarget(_visualCache.Object);
				// Clearing to transparent keeps the uncovered pixels invisible when the buffer is
				// composited.
				Context.Clear(new Float4(0,0,0,0), 1);
				
				IsCaching = true;
				// The origin is zero because the buffer is in the element's own space; compositing
				// later places it at the target point.
				OnDraw(new Float2(0));
				IsCaching = false;
				
				Context.PopRenderTarget();
			}
			
			// Keeps the pooled buffer from expiring before the next frame; an element that stops
			// drawing lets it lapse.
			_visualCache.ExtendLife(1);
		}
		
		void CompositeVisualCache(Float2 position)
		{	
			Compositor.Instance.Composit(this, position);
		}
		
		/// <summary>
		/// Entry point for the root of the tree only. IsCaching is saved and restored around the
		/// draw, so nested drawing starts from a non-caching state.
		/// </summary>
		public virtual void Draw()
		{
			if (ParentElement != null)
				throw new Exception("Cannot call Draw() on non-root UI Elements, call Draw(float2) instead");
			
			Context.Flush();
			
			var cachingState = IsCaching;
			IsCaching = false;
			Draw(new Float2(0));
			IsCaching = cachingState;
		}
		
		public void Draw(Float2 origin)
		{
			DrawInternal(origin, false);
		}
		
		/// <summary>
		/// Validates layout, decides whether to cache, then either draws directly or goes through
		/// the framebuffer. The order of the rules matters, because each later rule overrides the
		/// earlier ones.
		/// </summary>
		void DrawInternal(Float2 origin, bool toCache)
		{
			// Returning before PushResolutionMultiplier keeps the push and the pop paired.
			if (Visibility != UI.Visibility.Visible)
				return;

			OnValidate();
			
			// The pushed zoom becomes the Context.ResolutionMultiplier that ValidateVisualCache
			// uses to size the buffer.
			Context.PushResolutionMultiplier(AbsoluteZoom);

			var effect = Effect;

			if (effect != null)
				effect.Element = this;
			
			// Default rule: only a root element that has drawn unchanged for more than one frame
			// uses its PrefersCaching value; every other element draws directly.
			var shouldUseCache = ((_visualValidFrames > 1) && (ParentElement == null)) ? PrefersCaching : false;
			
			var mywidth = ActualSize.X * AbsoluteZoom;
			var myheight = ActualSize.Y * AbsoluteZoom;

			// Example: a 2000x1000 element on a 1280x720 target covers more area than the target,
			// so it is not cached by default, though CachingMode.Always can still force it.
			if (mywidth * myheight > Context.RenderTarget.Size.X * Context.RenderTarget.Size.Y)
				shouldUseCache = false;
			
			switch (CachingMode)
			{
				case CachingMode.Never: shouldUseCache = false; break;
				case CachingMode.Always: shouldUseCache = true; break;
			}
			
			if (toCache || ((effect != null) && !effect.ShouldBypass))
				shouldUseCache = true;
			
			// This limit runs last, so it overrides even Always and an active effect. A 5000-wide
			// element with an effect is drawn directly, without the effect.
			if (mywidth > 4096 || myheight > 4096)
				shouldUseCache = false;

			// The target point is in the parent's coordinates, because ActualPosition is offset
			// from the origin the parent passes in.
			var targetPoint = origin + ActualPosition;
			
			// The behavior draws on every pass, whether or not the element uses the cache.
			if (Behavior != null)
				Behavior.OnDraw(targetPoint);
			
			if (shouldUseCache)
			{
				if (effect != null)
				{
					// A bypassed effect is handled like no effect: the cached content is
					// composited unchanged.
					if (effect.ShouldBypass)
					{
						if (!toCache)
						{
							ValidateVisualCache();
							CompositeVisualCache(targetPoint);
						}
						else
						{
							OnDraw(targetPoint);
						}
					}
					else
					{
						ValidateVisualCache();
						// The effect receives the cached color buffer and does the compositing
						// itself.
						effect.Composit(_visualCache.Object.ColorBuffer, targetPoint);
					}
				}
				else
				{
					if (!toCache)
					{
						ValidateVisualCache();
						CompositeVisualCache(targetPoint);
					}
					else
					{
						OnDraw(targetPoint);
					}
				}
			}
			else
				OnDraw(targetPoint);
			
			Context.PopResolutionMultiplier();
			
			// Counts frames since the last invalidation for the caching rule above.
			_visualValidFrames++;
		}
		
		/// <summary>
		/// Negative sizes are clamped to zero. Example: (-5,30) is stored as (0,30).
		/// </summary>
		protected void PerformPlacement(Float2 position, Float2 size)
		{
			var newsize = Math.Max(size, new Float2(0));
			if (_actualSize.X != newsize.X || _actualSize.Y != newsize.Y)
			{
				_actualSize = newsize;
				_actualPosition = position;
				InvalidateVisual();
			}
			
			// After a size change, the position is already stored, so this branch is skipped.
			// InvalidateVisual has already marked the ancestors in that case.
			if (_actualPosition.X != position.X || _actualPosition.Y != position.Y)
			{
				_actualPosition = position;
				
				// A root that moves has no parent to redraw, so only the position is updated.
				if (ParentElement == null)
					return;
				
				ParentElement.InvalidateVisual();
			}
		}

		void OnValidate()
		{
			if (ParentElement == null)
			{
				// A resize of the render target forces the root to lay out again, even when no
				// property changed.
				if (cachedRenderTargetSize.X != Context.RenderTarget.Size.X
				    || cachedRenderTargetSize.Y != Context.RenderTarget.Size.Y)
				{
					cachedRenderTargetSize = (Float2)Context.RenderTarget.Size;
					InvalidateLayout();
				}
			}

			if (_layoutDirty)
			{
				if (ParentElement == null)
				{
					// The root is laid out in zoomed units. Example: an 800x600 target at zoom 2
					// gives a 400x300 layout space.
					Measure((Float2)Context.RenderTarget.Size / AbsoluteZoom, MeasureFlags.Fill);
					Arrange(new Float2(0), (Float2)Context.RenderTarget.Size / AbsoluteZoom);
				}
				else
				{
					// A child is laid out against its parent's full ActualSize at origin 0.
					Measure(ParentElement.ActualSize, MeasureFlags.Fill);
					Arrange(new Float2(0), ParentElement.ActualSize);
				}
			}
		}
		
		/// <summary>
		/// Computes DesiredSize from the available space minus margins, with explicit Width or
		/// Height replacing the measured value on that axis.
		/// </summary>
		public void Measure(Float2 availableSize, MeasureFlags flags)
		{
			if (Visibility == UI.Visibility.Collapsed)
			{
				DesiredSize = new Float2(0);
				return;
			}
			
			// The nested ifs mean a clean element skips the work only when both sizes and the
			// flags match the last call exactly.
			if (!_layoutDirty)
			if (availableSize.X == _measureSizeCache.X)
			if (availableSize.Y == _measureSizeCache.Y)
			if (_measureFlagsCache == flags)
				return;
			
			_measureSizeCache = availableSize;
			_measureFlagsCache = flags;
			// The flag stays set so that the Arrange that follows does not skip on its own cache.
			_layoutDirty = true;

			// An element that does not stretch asks for its minimum size instead of filling the
			// available space on that axis.
			if (HorizontalAlignment != UI.HorizontalAlignment.Stretch)
				flags |= MeasureFlags.UseMinimumHorizontal;
			
			if (VerticalAlignment != UI.VerticalAlignment.Stretch)
				flags |= MeasureFlags.UseMinimumVertical;

			var margin = Margin;
			// The margin's X and Y are the left and top, and Z and W are the right and bottom.
			// Example: available (200,100) with margin 10 on all sides becomes (180,80).
			availableSize -= new Float2(margin.X, margin.Y) + new Float2(margin.Z, margin.W);
				
			// An explicit Width replaces the available width and cancels the minimum-size request
			// on that axis.
			if (HasValue(WidthProperty))
			{
				availableSize.X = Width;
				flags &= ~MeasureFlags.UseMinimumHorizontal;
			}
			
			if (HasValue(HeightProperty))
			{
				availableSize.Y = Height;
				flags &= ~MeasureFlags.UseMinimumVertical;
			}
			
			var padding = Padding;
			var padle = new Float2(padding.X, padding.Y) + new Float2(padding.Z, padding.W);
			// Padding is removed before MeasureOverride and added back after. Example: (180,80)
			// with padding 5 gives (170,70); the default override fills it, and the result becomes
			// (180,80) again.
			var size = MeasureOverride(availableSize - padle, flags) + padle;

			// The explicit size wins over anything MeasureOverride returned, so padding cannot
			// enlarge a fixed-size element.
			if (HasValue(WidthProperty)) size.X = Width;

			if (HasValue(HeightProperty)) size.Y = Height;

			DesiredSize = size;
		}
		
		/// <summary>
		/// A minimum flag zeroes that axis of the available space, so the result falls back to the
		/// larger of content size and MinWidth or MinHeight. Example: available (200,100), content
		/// (50,20), MinWidth 80, horizontal minimum set gives (80,100).
		/// </summary>
		protected Float2 ApplyMinSize(Float2 availableSize, Float2 contentSize, MeasureFlags flags)
		{
			if ((flags & MeasureFlags.UseMinimumHorizontal) == MeasureFlags.UseMinimumHorizontal)
				availableSize.X = 0;
			
			if ((flags & MeasureFlags.UseMinimumVertical) == MeasureFlags.UseMinimumVertical)
				availableSize.Y = 0;
			
			return Math.Max(availableSize, Math.Max(contentSize, new Float2(MinWidth, MinHeight)));
		}
		
		protected virtual Float2 MeasureOverride(Float2 availableSize, MeasureFlags flags)
		{
			return ApplyMinSize(availableSize, new Float2(0), flags);
		}
		
		/// <summary>
		/// Places the element inside the given slot, applying margin and alignment, and clears
		/// _layoutDirty.
		/// </summary>
		public void Arrange(Float2 position, Float2 availableSize)
		{
			if (!_layoutDirty)
			if (position.X == _positionCache.X)
			if (position.Y == _positionCache.Y)
			if (availableSize.X == _arrangeSizeCache.X)
			if (availableSize.Y == _arrangeSizeCache.Y)
				return;

			_positionCache = position;
			_arrangeSizeCache = availableSize;
			
			var margin = Margin;
			
			// The slot minus both margins, clamped so that oversized margins give zero rather than
			// a negative size.
			Float2 arrangeSize = Math.Max(new Float2(0), availableSize - new Float2(margin.X, margin.Y) - new Float2(margin.Z, margin.W));
			Float2 contentSize = arrangeSize;

			if (HasValue(WidthProperty))
				contentSize.X = Width;
			
			if (HasValue(HeightProperty))
				contentSize.Y = Height;

			// A collapsed element keeps zero size and is still placed, so its position stays
			// current.
			Float2 exactSize = new Float2(0);
			
			if (Visibility != UI.Visibility.Collapsed)
				exactSize = ArrangeOverride(contentSize);
			
			var bound = position;
			
			// Only a root with X set uses it as an absolute coordinate, ignoring margin and
			// alignment; other elements ignore X here.
			if (ParentElement == null && HasValue(XProperty))
			{
				bound.X = GetValue(XProperty);
			}
			else
			{
				bound.X += margin.X;
				
				// Example: slot width 200 and content 50 give an offset of 75 for Center and
				// Stretch and 150 for Right. Left adds only the margin. With content 250, Center
				// shifts by -25 but Stretch stays at 0.
				switch (HorizontalAlignment)
				{
					case UI.HorizontalAlignment.Center:
						bound.X += (arrangeSize.X - exactSize.X) * 0.5f;
					break;
					
					case UI.HorizontalAlignment.Stretch:
						bound.X += Math.Max(0,  (arrangeSize.X - exactSize.X) * 0.5f);
					break;
					
					case UI.HorizontalAlignment.Right:
						bound.X += (arrangeSize.X - exactSize.X);
					break;
				}
			}
			
			if (ParentElement == null && HasValue(YProperty))
			{
				bound.Y = GetValue(YProperty);
			}
			else
			{
				bound.Y += margin.Y;
				
				// The same rules as the horizontal case, with Top adding only the margin and
				// Bottom aligning to the slot's far edge.
				switch (VerticalAlignment)
				{
					case UI.VerticalAlignment.Center:
						bound.Y += (arrangeSize.Y - exactSize.Y) * 0.5f;
					break;
					
					case UI.VerticalAlignment.Stretch:
						bound.Y += Math.Max(0,  (arrangeSize.Y - exactSize.Y) * 0.5f);
					break;
					
					case UI.VerticalAlignment.Bottom:
						bound.Y += (arrangeSize.Y - exactSize.Y);
					break;
				}
			}

			PerformPlacement(bound, exactSize);
			_layoutDirty = false;
		}
		
		/// <summary>
		/// The default returns the size from Measure, so Arrange gives correct results only after
		/// Measure has run.
		/// </summary>
		protected virtual Float2 ArrangeOverride(Float2 avsize)
		{
			return DesiredSize;
		}
		
		/// <summary>
		/// The old behavior is detached before the new one is attached. Either value may be null,
		/// in which case that step is skipped.
		/// </summary>
		static void BehaviorChangedInternal(Styling.Styleable obj, Styling.StylePropertyChangedArgs args)
		{
			var oldb = args.OldValue as Behavior;
			var newb = args.NewValue as Behavior;
			
			if (oldb != null)
				oldb.OnDetached();
			if (newb != null)
				newb.OnAttached((obj as Element));
		}
		
		/// <summary>
		/// A disabled element, or an already handled event when RaiseHandledEvents is false, goes
		/// straight to the parent without local handling.
		/// </summary>
		public virtual void RaiseEvent(SceneEventArgs args)
		{
			if (IsEnabled && (args.IsHandled == false || RaiseHandledEvents))
			{
				var b = Behavior;
				
				if (args is PointerMoveArgs)
				{
					var ev = args as PointerMoveArgs;
					// A behavior that returns true consumes the event: the element's handler does
					// not run and the event does not bubble.
					if (b != null) { if (b.OnPointerMove(ev)) return; }
					OnPointerMove(ev);
				}
				else if (args is PointerDownArgs)
				{
					var ev = args as PointerDownArgs;
					if (b != null) { if (b.OnPointerDown(ev)) return; }
					OnPointerDown(ev);
				}
				else if (args is PointerUpArgs)
				{
					var ev = args as PointerUpArgs;
					if (b != null) { if (b.OnPointerUp(ev)) return; }
					OnPointerUp(ev);
				}
				else if (args is KeyDownArgs)
				{
					var ev = args as KeyDownArgs;
					if (b != null) { if (b.OnKeyDown(ev)) return; }
					OnKeyDown(ev);
				}
				else if (args is KeyUpArgs)
				{
					var ev = args as KeyUpArgs;
					if (b != null) { if (b.OnKeyUp(ev)) return; }
					OnKeyUp(ev);
				}
				else if (args is TextInputArgs)
				{
					var ev = args as TextInputArgs;
					if (b != null) { if (b.OnTextInput(ev)) return; }
					OnTextInput(ev);
				}
				else if (args is GotFocusArgs)
				{
					// Focus events are not offered to the behavior.
					var ev = args as GotFocusArgs;
					OnGotFocus(ev);
				}
				else if (args is LostFocusArgs)
				{
					var ev = args as LostFocusArgs;
					OnLostFocus(ev);
				}
				else
					OnUnknownEvent(args);
			}
			else
			{
				BubbleEvent(args);
			}
		}
		
		/// <summary>
		/// Bubbling stops at the element whose Parent is null.
		/// </summary>
		protected void BubbleEvent(SceneEventArgs args)
		{
			if (Parent != null)
				Parent.RaiseEvent(args);
		}

		protected virtual void OnUnknownEvent(SceneEventArgs args)
		{
			BubbleEvent(args);
		}

		public virtual void HitTest(HitTestArgs args)
		{
			if (Visibility != Uno.UI.Visibility.Visible)
				return;

			OnHitTest(args);
		}

		protected virtual void OnHitTest(HitTestArgs args)
		{
			if (HitTest(args.PointCoord))
				args.Hit(this);
		}
		
		/// <summary>
		/// The point is converted to local space, and the test includes all four edges, so (0,0)
		/// and ActualSize both count as hits.
		/// </summary>
		public virtual bool HitTest(Float2 point)
		{
			var p = FromAbsolute(point);
			return p.X >= 0 && p.Y >= 0 && p.X <= ActualSize.X && p.Y <= ActualSize.Y;
		}

		protected virtual void OnPointerDown(PointerDownArgs args)
		{
			// Focus is released before the handlers run, so a handler that calls Focus keeps it.
			if (IsFocusReleaser)
			{
				Input.FocusedObject = null;
			}
			
			if (PointerDown != null)
				PointerDown(this, args);

			BubbleEvent(args);
		}

		protected virtual void OnPointerMove(PointerMoveArgs args)
		{
			if (PointerMove != null)
				PointerMove(this, args);

			BubbleEvent(args);
		}

		protected virtual void OnPointerUp(PointerUpArgs args)
		{
			if (PointerUp != null)
				PointerUp(this, args);

			BubbleEvent(args);
		}

		protected virtual void OnKeyDown(KeyDownArgs args)
		{
			// Key and text handlers fire only on the focused element, but the event still bubbles,
			// so an ancestor fires its own handler only if it is the focused one.
			if (IsFocused)
			{
				if (KeyDown != null)
					KeyDown(this, args);
			}

			BubbleEvent(args);
		}

		protected virtual void OnKeyUp(KeyUpArgs args)
		{
			if (IsFocused)
			{
				if (KeyUp != null)
					KeyUp(this, args);
			}

			BubbleEvent(args);
		}

		protected virtual void OnTextInput(TextInputArgs args)
		{
			if (IsFocused)
			{
				if (TextInput != null)
					TextInput(this, args);
			}

			BubbleEvent(args);
		}

		public event TextInputHandler TextInput;
		public event KeyUpHandler KeyUp;
		public event KeyDownHandler KeyDown;
		public event PointerMoveHandler PointerMove;
		public event PointerUpHandler PointerUp;
		public event PointerDownHandler PointerDown;
		public event SceneEventHandler LostFocus;
		public event SceneEventHandler GotFocus;

		protected virtual void OnGotFocus(GotFocusArgs args)
		{
			if (GotFocus != null)
				GotFocus(this, args);
			
			BubbleEvent(args);
		}
		
		protected virtual void OnLostFocus(LostFocusArgs args)
		{
			if (LostFocus != null)
				LostFocus(this, args);
			
			BubbleEvent(args);
		}
		
		public void Focus()
		{
			Input.FocusedObject = this;
		}

		protected internal virtual void OnBackgroundChanged() { }

		/// <summary>
		/// The else pairs with the inner if: with no Brush, a fully transparent Color returns null
		/// and any other color uses DefaultBrush. A set Brush skips both branches and is used as
		/// is.
		/// </summary>
		protected Brush GetReadyBrush()
		{
			var brush = Brush;
			
			if (brush == null)
			if (Color.W == 0)
				return null;
			else
				brush = DefaultBrush;
			
			// The brush is retargeted on every call, because DefaultBrush and inherited brushes
			// can be shared by many elements.
			brush.TargetElement = this;
			brush.TargetTexture = null;
			
			return brush;
		}
		
		protected virtual void DrawElementRectangle(Float2 origin)
		{
			var brush = GetReadyBrush();
			
			if (brush == null)
				return;

			RoundedRectangle.Draw(origin, ActualSize, brush, 0);
		}
		
		protected virtual void OnDraw(Float2 origin)
		{
			DrawElementRectangle(origin);
		}
		
		/// <summary>
		/// Throws instead of returning null, so text drawing fails with a clear message when no
		/// style supplies a font.
		/// </summary>
		protected Font GetFontOrThrow()
		{
			if (Font == null)
				throw new Exception("Font property was not set. Did you provide a custom style with no font?");
			
			return Font;
		}
	}
}
