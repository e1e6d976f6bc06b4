/*
 * Replaces the node's normal scene drawing with a multi-pass deferred pipeline whenever it is
 * enabled and the current pass is not a depth pass. Each frame the scene is drawn twice into the
 * G-buffer, and ambient occlusion, bilateral blur, diffuse modulation, lights and an optional
 * emissive glow are composited into a pooled framebuffer. A result blitter then resolves that
 * framebuffer with a focus depth, and ping-pong separable blurs run over the resolved image when
 * depth of field is on. The light, shadow, environment and blit helpers all share one G-buffer
 * built in the constructor. The private full-screen draw calls are created once in InitDrawCalls
 * and are only valid after construction.
 */
using System;
using Uno;
using Uno.Designer;
using Uno.Graphics;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;
using Uno.Scenes;

namespace Lorsara.CalreTec {
	public class CalreTec : Node
	{
		/// <summary>
		/// Built once in the constructor and passed to each lighting helper and to the result
		/// blitter, so all of them read the same diffuse/shininess and normal/depth targets.
		/// </summary>
		readonly GBuffer _gBuffer;
		readonly AORenderer _ao;
		readonly BilateralBlur _aoBlur;
		
		EmissivePass _emissivePass;
		readonly LightRenderer _lightRenderer;
		readonly ShadowMapLightRenderer _shadowRenderer;
		readonly EnvironmentLightRenderer _envRenderer;
		readonly ResultBlitter _blitter;

		/// <summary>
		/// Private camera frustum whose parameters and pose are copied from the active camera
		/// before lights are rendered; it is only reachable through its Entity, which the
		/// constructor attaches it to.
		/// </summary>
		Frustum _cam;

		/// <summary>
		/// One index/vertex buffer pair per draw call, each filled by InitDrawCalls with the same
		/// unit quad and two-triangle index list.
		/// </summary>
		IndexBuffer _clearColorIndices;
		VertexBuffer _clearColorVertices;
		IndexBuffer _multiplyDiffuseIndices;
		VertexBuffer _multiplyDiffuseVertices;
		IndexBuffer _blitBlurIndices;
		VertexBuffer _blitBlurVertices;
		IndexBuffer _blitBlendIndices;
		VertexBuffer _blitBlendVertices;
		IndexBuffer _blitIndices;
		VertexBuffer _blitVertices;
		IndexBuffer _directionalBlurIndices;
		VertexBuffer _directionalBlurVertices;

		/// <summary>
		/// Each draw call binds one shader program fetched by index from the bundle registry; its
		/// uniform and sampler slot numbers must match that program.
		/// </summary>
		GLDrawCall _clearColorDraw;
		GLDrawCall _multiplyDiffuseDraw;
		GLDrawCall _blitBlurDraw;
		GLDrawCall _blitBlendDraw;
		GLDrawCall _blitDraw;
		GLDrawCall _directionalBlurDraw;

		bool _Enabled;
		public bool Enabled
		{
			get { return _Enabled; }
			set { _Enabled = value; }
		}

		/// <summary>
		/// The getter reads back from the AO renderer, so this works only after the constructor has
		/// created it.
		/// </summary>
		[Group("Environment")]
		[DesignerName("Ambient Color")]
		[Color]
		public Float3 AOColor
		{
			get { return _ao.Color; }
			set { _ao.Color = value; }
		}


		[DesignerName("Enabled")]
		[Group("Direct lights")]
		bool _LEnabled;
		[DesignerName("Enabled")]
		[Group("Direct lights")]
		public bool LEnabled
		{
			get { return _LEnabled; }
			set { _LEnabled = value; }
		}

		[DesignerName("Cast shadows")]
		[Group("Direct lights")]
		bool _LShadows;
		[DesignerName("Cast shadows")]
		[Group("Direct lights")]
		public bool LShadows
		{
			get { return _LShadows; }
			set { _LShadows = value; }
		}

		[DesignerName("Enabled")]
		[Group("Ambient occlusion")]
		bool _AOEnabled;
		[DesignerName("Enabled")]
		[Group("Ambient occlusion")]
		public bool AOEnabled
		{
			get { return _AOEnabled; }
			set { _AOEnabled = value; }
		}

		/// <summary>
		/// The write-only tuning properties below forward directly to the AO or blur helpers, so
		/// they have no effect until those helpers are constructed.
		/// </summary>
		[DesignerName("Darkness")]
		[Range(0, 10)]
		[Group("Ambient occlusion")]
		public float AOMultiplier { set { _ao.Multiplier = value; } }

		[DesignerName("Contrast")]
		[Range(0, 20)]
		[Group("Ambient occlusion")]
		public float AOExponent { set { _ao.Exponent = value; } }

		[DesignerName("Radius")]
		[Range(0, 20)]
		[Group("Ambient occlusion")]
		public float AORadius { set { _ao.Radius = value; } }

		[DesignerName("Hide tesselation")]
		[Range(0, 0.1f)]
		[Group("Ambient occlusion (tweaking)")]
		public float AOBias { set { _ao.Bias = value; } }

		[DesignerName("Scary epsilon")]
		[Range(0, 100)]
		[Group("Ambient occlusion (tweaking)")]
		public float AOEps { set { _ao.Eps = value; } }

		[DesignerName("Enabled")]
		[Group("Ambient occlusion (bilateral blur)")]
		bool _BBEnabled;
		[DesignerName("Enabled")]
		[Group("Ambient occlusion (bilateral blur)")]
		public bool BBEnabled
		{
			get { return _BBEnabled; }
			set { _BBEnabled = value; }
		}

		[DesignerName("Normal discr.")]
		[Range(0, 30)]
		[Group("Ambient occlusion (bilateral blur)")]
		public float BBNormalEffect { set { _aoBlur.NormalEffect = value; } }

		[DesignerName("Depth discr.")]
		[Range(0, 3)]
		[Group("Ambient occlusion (bilateral blur)")]
		public float BBDepthEffect { set { _aoBlur.DepthEffect = value; } }


		[DesignerName("Max AO radius")]
		[Range(0, 2)]
		[Group("Performance")]
		public float AOMaxScreenRadius { set { _ao.MaxScreenRadius = value; } }
		
		[DesignerName("Blur passes")]
		[Group("Performance")]
		[Range(0, 10)]
		int _DOFPasses;
		[DesignerName("Blur passes")]
		[Group("Performance")]
		[Range(0, 10)]
		public int DOFPasses
		{
			get { return _DOFPasses; }
			set { _DOFPasses = value; }
		}

		[Hide]
		[Group("Performance")]
		bool _Supersampling;
		[Hide]
		[Group("Performance")]
		public bool Supersampling
		{
			set { _Supersampling = value; }
		}



		[DesignerName("Enabled")]
		[Group("Lens artifact simulation")]
		bool _DOFEnabled;
		[DesignerName("Enabled")]
		[Group("Lens artifact simulation")]
		public bool DOFEnabled
		{
			get { return _DOFEnabled; }
			set { _DOFEnabled = value; }
		}


		[DesignerName("Focus range")]
		[Range(0, 1000)]
		[Group("Lens artifact simulation")]
		public float DOFFocusRange { set { _blitter.FocusRange = value; } }

		[DesignerName("Focus offset")]
		[Range(-100, 100)]
		[Group("Lens artifact simulation")]
		public float DOFFocusOffset {
			get { return _DOFFocusOffset; }
			set { _DOFFocusOffset = value; }
		}
		[Range(-100, 100)]
		[DesignerName("Focus offset")]
		[Group("Lens artifact simulation")]
		float _DOFFocusOffset;

		[DesignerName("Focus entity")]
		[Group("Lens artifact simulation")]
		public Entity Focus
		{
			get { return _Focus; }
			set { _Focus = value; }
		}
		[DesignerName("Focus entity")]
		[Group("Lens artifact simulation")]
		Entity _Focus;

		[DesignerName("Enabled")]
		[Group("Intensity perception enhancement")]
		bool _GEnabled;
		[DesignerName("Enabled")]
		[Group("Intensity perception enhancement")]
		public bool GEnabled
		{
			get { return _GEnabled; }
			set { _GEnabled = value; }
		}


		/// <summary>
		/// A disabled node, or any depth pass, falls back to plain child drawing so that shadow and
		/// depth rendering still see ordinary geometry.
		/// </summary>
		protected override void OnDraw()
		{
			if (Enabled && Context.Pass as DepthPass == null)
			{
			}
			else
			{
				base.OnDraw();
				return;
			}

			if (Context.Camera == null) return;

			// Both pooled targets are cleared to opaque black before use because pooled
			// framebuffers may still hold an earlier frame's content.
			var ssaaFB = FramebufferPool.Lock(Format.RGBA16, false);
			Context.PushRenderTarget(ssaaFB);
			Context.Clear(new Float4(0, 0, 0, 1));
			Context.PopRenderTarget();

			var tmp = FramebufferPool.Lock(Format.RGBA16, false);
			Context.PushRenderTarget(tmp);
			Context.Clear(new Float4(0, 0, 0, 1));
			Context.PopRenderTarget();

			// The scene is drawn once per G-buffer target; the diffuse/shininess target must be
			// filled before MultiplyDiffuse samples it.
			_gBuffer.DiffuseShininess.Begin();
			DrawScene();
			_gBuffer.DiffuseShininess.End();

			_gBuffer.NormalDepth.Begin();
			DrawScene();
			_gBuffer.NormalDepth.End();
			
			Context.PushRenderTarget(ssaaFB);
			// The accumulation target starts at the ambient colour, so with AO disabled the
			// ambient term is flat.
			Context.Clear(new Float4(AOColor, 1));
			if (AOEnabled) _ao.Draw(_gBuffer);
			// Separable blur: horizontal from ssaaFB into tmp, then, after popping back to ssaaFB,
			// vertical from tmp into ssaaFB, so the blurred AO ends up where MultiplyDiffuse
			// expects it.
			if (BBEnabled)
			{
				Context.PushRenderTarget(tmp);
				_aoBlur.Direction = new Float2(1, 0);
				_aoBlur.Draw(_gBuffer, ssaaFB.ColorBuffer);
				Context.PopRenderTarget();
				_aoBlur.Direction = new Float2(0, 1);
				_aoBlur.Draw(_gBuffer, tmp.ColorBuffer);
			}
			// Order matters: the AO/ambient term is modulated by diffuse first, then lights and
			// glow are added on top of it while ssaaFB is still the render target.
			MultiplyDiffuse();
			RenderLights();
			RenderEmissive(_gBuffer.DiffuseShininess.Framebuffer);
			Context.PopRenderTarget();


			// The depth-of-field scratch buffers copy the size of the accumulation target so the
			// blur steps sample one texel of the same image.
			int w = ssaaFB.Size.X;
			int h = ssaaFB.Size.Y;
			Framebuffer fbA;
			Framebuffer fbB;
			
			fbA = FramebufferPool.Lock(w, h, Format.RGBA16, false);
			fbB = FramebufferPool.Lock(w, h, Format.RGBA16, false);

			// Without depth of field, the blitter clears and writes straight into whatever target
			// was current on entry.
			if (DOFEnabled) Context.PushRenderTarget(fbA);
			Context.Clear(new Float4(0, 0, 0, 1));
			// Focus depth is the camera-to-focus distance plus the offset, for example a camera at
			// (0,0,0), a focus at (3,4,0) and an offset of 2 give 5 + 2 = 7; with no focus entity
			// or transform only the offset is used.
			_blitter.FocusDepth =
				Focus != null && Focus.Transform != null
				? Vector.Length(Context.Camera.Transform.AbsolutePosition - Focus.Transform.AbsolutePosition) + DOFFocusOffset
				: DOFFocusOffset;
			_blitter.Draw(ssaaFB.ColorBuffer, DOFEnabled);
			if (DOFEnabled) Context.PopRenderTarget();


			if (DOFEnabled)
			{
				var src = fbA;
				var dst = fbB;
				// Each pass blurs horizontally then vertically and swaps twice, so after every
				// full pass the result is back in fbA; with zero passes fbA holds the unblurred
				// blitter output.
				for (int i = 0; i < DOFPasses; i++)
				{
					Context.PushRenderTarget(dst);
					Context.Clear(Uno.Application.Current.ClearColor);
					DirectionalBlur(src.ColorBuffer, new Float2(1, 0));
					Context.PopRenderTarget();
					// Swap
					var fb = src; src = dst; dst = fb;

					Context.PushRenderTarget(dst);
					Context.Clear(Uno.Application.Current.ClearColor);
					DirectionalBlur(src.ColorBuffer, new Float2(0, 1));
					Context.PopRenderTarget();
					// Swap
					fb = src; src = dst; dst = fb;
				}
				// Alpha is not written, so the destination's alpha is kept while the blurred
				// colour is copied out.
				Blit(src.ColorBuffer, false);
			}

			// All four pooled framebuffers are released every frame; the G-buffer targets are then
			// told the frame has ended.
			FramebufferPool.Release(fbA);
			FramebufferPool.Release(fbB);

			FramebufferPool.Release(ssaaFB);
			FramebufferPool.Release(tmp);



			_gBuffer.DiffuseShininess.EndFrame();
			_gBuffer.NormalDepth.EndFrame();

		}

		/// <summary>
		/// Adds a glow built from emissive-only geometry; it reuses the given framebuffer, which
		/// OnDraw passes as the diffuse/shininess target after MultiplyDiffuse has already sampled
		/// it.
		/// </summary>
		void RenderEmissive(Framebuffer fb)
		{
			if (!GEnabled) return;

			Context.PushRenderTarget(fb);
			ClearColor();
			Context.PushPass(_emissivePass);
			DrawScene();
			Context.PopPass();

			// Sizes come from the target pushed above, for example 1024x768 gives 512x384, 256x192
			// and 128x96.
			var halfFB = FramebufferPool.Lock(Context.RenderTarget.Size / 2, Format.RGBA16, true);
			var quarterFB = FramebufferPool.Lock(Context.RenderTarget.Size / 4, Format.RGBA16, true);
			var eighthFB = FramebufferPool.Lock(Context.RenderTarget.Size / 8, Format.RGBA16, true);

			// Each level is a blurred downsample of the previous one, and each push nests, so four
			// pops are needed to return to the caller's target.
			Context.PushRenderTarget(halfFB);
			Context.Clear(new Float4(0));
			BlitBlur(fb.ColorBuffer);

			Context.PushRenderTarget(quarterFB);
			Context.Clear(new Float4(0));
			BlitBlur(halfFB.ColorBuffer);

			Context.PushRenderTarget(eighthFB);
			Context.Clear(new Float4(0));
			BlitBlur(quarterFB.ColorBuffer);

			Context.PopRenderTarget();
			Context.PopRenderTarget();
			Context.PopRenderTarget();
			Context.PopRenderTarget();
			
			// The full-size image and the three blurred levels are blended onto the caller's
			// target with weights 0.1, 0.3, 0.4 and 0.5, larger weights going to the wider blurs.
			BlitBlend(fb.ColorBuffer, 0.1f);
			BlitBlend(halfFB.ColorBuffer, 0.3f);
			BlitBlend(quarterFB.ColorBuffer, 0.4f);
			BlitBlend(eighthFB.ColorBuffer, 0.5f);

			FramebufferPool.Release(quarterFB);
			FramebufferPool.Release(halfFB);
			FramebufferPool.Release(eighthFB);
		}


		/// <summary>
		/// Returns early when direct lights are disabled; the camera check throws rather than
		/// silently skipping.
		/// </summary>
		void RenderLights()
		{
			if (!LEnabled) return;

			if (Context.Camera == null) throw new Exception("No camera set");
			

			// The private frustum mirrors the active camera's aspect, aspect mode, field of view
			// and world pose so that light passes see the scene from the same viewpoint.
			_cam.Aspect = Context.Camera.Frustum.Aspect;
			_cam.UseContextAspect = Context.Camera.Frustum.UseContextAspect;
			_cam.FovDegrees = Context.Camera.Frustum.FovDegrees;
			
			_cam.Entity.Transform.AbsolutePosition = Context.Camera.FindTransform().AbsolutePosition;
			_cam.Entity.Transform.AbsoluteRotationQuaternion = Context.Camera.FindTransform().AbsoluteRotationQuaternion;

			// The private camera is active only while entities are traversed; every visited light
			// is handed to the light renderers.
			Context.PushCamera(_cam.Entity);
			TraverseType<Entity>(VisitEntity);
			Context.PopCamera();
		}

		public CalreTec()
		{
			// The AO, blur and blitter helpers must exist before the property setters below run,
			// since those setters write through to them.
			_ao = new AORenderer();
			_aoBlur = new BilateralBlur();
			_emissivePass = new EmissivePass();


			// The G-buffer is created before the renderers that take it; the shadow renderer also
			// receives DrawScene so it can redraw the geometry itself.
			_gBuffer = new GBuffer();

			_lightRenderer = new LightRenderer(_gBuffer);
			_shadowRenderer = new ShadowMapLightRenderer(_gBuffer, DrawScene);
			_envRenderer = new EnvironmentLightRenderer(_gBuffer);

			_blitter = new ResultBlitter(_gBuffer);

			Enabled = true;
			AOEnabled = true;
			AOMultiplier = 5f;
			AOExponent = 2f;
			AORadius = 10;
			AOBias = 0.001f;
			AOEps = 10;
			BBEnabled = true;
			BBNormalEffect = 30;
			BBDepthEffect = 1;
			AOMaxScreenRadius = 0.24f;
			DOFPasses = 5;
			Supersampling = true;

			DOFFocusRange = 500;
			LEnabled = true;
			LShadows = true;


			// The frustum is attached to a new entity with a transform; RenderLights later reaches
			// that entity through _cam.Entity.
			_cam = new Frustum(1, 1, 1, 1000000);
			var camera = new Entity();
			camera.Components.Add(new Transform());
			camera.Components.Add(_cam);

			// Draw calls are built last, and none of the blit helpers may be used before this.
			InitDrawCalls();
		}

		void VisitEntity(Entity entity)
		{
			entity.Components.Each<Light>(VisitLight);
		}

		/// <summary>
		/// With shadows on, the light renderer is told to draw shadows and the shadow-map renderer
		/// also runs; the environment renderer runs for every light either way.
		/// </summary>
		void VisitLight(Light light)
		{
			if (LShadows)
			{
				_lightRenderer.DrawShadows = true;
				light.Accept(_lightRenderer); // Render light
				light.Accept(_shadowRenderer); // Render shadowmap
			}
			else
			{
				_lightRenderer.DrawShadows = false;
				light.Accept(_lightRenderer);
			}
			light.Accept(_envRenderer);
		}


		/// <summary>
		/// Fills the current target with a full-screen quad without depth test or depth write, so
		/// existing depth is left alone.
		/// </summary>
		void ClearColor()
		{
			_clearColorDraw.DepthTestEnabled = false;
			_clearColorDraw.WriteDepth = false;
			_clearColorDraw.LineWidth = 1;

			_clearColorDraw.Use();
			_clearColorDraw.Attrib(0, VertexAttributeType.Float2, _clearColorVertices, 8, 0);
			_clearColorDraw.Draw(6, IndexType.UShort, _clearColorIndices);

		}

		/// <summary>
		/// Used both for G-buffer fills and as the shadow renderer's scene callback; the flush
		/// submits the queued draws before the caller changes targets.
		/// </summary>
		void DrawScene()
		{
			if (Context.Camera == null) return;
			base.OnDraw();
			Context.Flush();
		}


		/// <summary>
		/// With source factor DestinationColor and destination factor Zero, the result is the
		/// shader's output multiplied by what the target already holds, here the ambient/AO term.
		/// </summary>
		void MultiplyDiffuse()
		{
			_multiplyDiffuseDraw.BlendEnabled = true;
			_multiplyDiffuseDraw.BlendSrcRgb = BlendOperand.DestinationColor;
			_multiplyDiffuseDraw.BlendSrcAlpha = BlendOperand.DestinationColor;
			_multiplyDiffuseDraw.BlendDstRgb = BlendOperand.Zero;
			_multiplyDiffuseDraw.BlendDstAlpha = BlendOperand.Zero;
			_multiplyDiffuseDraw.DepthTestEnabled = false;
			_multiplyDiffuseDraw.LineWidth = 1;

			_multiplyDiffuseDraw.Use();
			_multiplyDiffuseDraw.Attrib(0, VertexAttributeType.Float2, _multiplyDiffuseVertices, 8, 0);
			_multiplyDiffuseDraw.Sampler(1, _gBuffer.DiffuseShininess.Texture);
			_multiplyDiffuseDraw.Draw(6, IndexType.UShort, _multiplyDiffuseIndices);

		}

		/// <summary>
		/// Four diagonal sample offsets of 1.5 texels of the source, for example 1.5/512 ≈ 0.0029
		/// in UV for a 512-wide texture, are passed as uniforms 1 to 4.
		/// </summary>
		void BlitBlur(Texture2D texture)
		{
			const float ps = 1.5f;
			_blitBlurDraw.WriteAlpha = false;
			_blitBlurDraw.LineWidth = 1;

			_blitBlurDraw.Use();
			_blitBlurDraw.Attrib(0, VertexAttributeType.Float2, _blitBlurVertices, 8, 0);
			_blitBlurDraw.Uniform(1, new Float2(ps / texture.Size.X, ps / texture.Size.Y) * new Float2(-1, 1));
			_blitBlurDraw.Uniform(2, new Float2(ps / texture.Size.X, ps / texture.Size.Y) * new Float2(1, 1));
			_blitBlurDraw.Uniform(3, new Float2(ps / texture.Size.X, ps / texture.Size.Y) * new Float2(-1, -1));
			_blitBlurDraw.Uniform(4, new Float2(ps / texture.Size.X, ps / texture.Size.Y) * new Float2(1, -1));
			_blitBlurDraw.Sampler(5, texture, SamplerState.LinearClamp);
			_blitBlurDraw.Draw(6, IndexType.UShort, _blitBlurIndices);
		}

		/// <summary>
		/// Blends the texture onto the current target with source factor One and passes mul to the
		/// shader as uniform 1; alpha is not written.
		/// </summary>
		void BlitBlend(Texture2D texture, float mul)
		{
			_blitBlendDraw.BlendEnabled = true;
			_blitBlendDraw.BlendSrcRgb = BlendOperand.One;
			_blitBlendDraw.BlendSrcAlpha = BlendOperand.One;
			_blitBlendDraw.WriteAlpha = false;
			_blitBlendDraw.LineWidth = 1;

			_blitBlendDraw.Use();
			_blitBlendDraw.Attrib(0, VertexAttributeType.Float2, _blitBlendVertices, 8, 0);
			_blitBlendDraw.Uniform(1, mul);
			_blitBlendDraw.Sampler(2, texture, SamplerState.LinearClamp);
			_blitBlendDraw.Draw(6, IndexType.UShort, _blitBlendIndices);

		}

		void Blit(Texture2D texture, bool writeAlpha)
		{
			_blitDraw.WriteAlpha = writeAlpha;
			_blitDraw.LineWidth = 1;

			_blitDraw.Use();
			_blitDraw.Attrib(0, VertexAttributeType.Float2, _blitVertices, 8, 0);
			_blitDraw.Sampler(1, texture, SamplerState.LinearClamp);
			_blitDraw.Draw(6, IndexType.UShort, _blitIndices);

		}

		/// <summary>
		/// Dividing the direction by the texture size turns it into a one-texel UV step, for
		/// example (1,0) on a 1280-wide texture gives (1/1280, 0).
		/// </summary>
		void DirectionalBlur(Texture2D tex, Float2 dir)
		{
			_directionalBlurDraw.DepthTestEnabled = false;
			_directionalBlurDraw.WriteDepth = false;
			_directionalBlurDraw.LineWidth = 1;

			_directionalBlurDraw.Use();
			_directionalBlurDraw.Attrib(0, VertexAttributeType.Float2, _directionalBlurVertices, 8, 0);
			_directionalBlurDraw.Uniform(1, new Float2(dir.X / tex.Size.X, dir.Y / tex.Size.Y));
			_directionalBlurDraw.Sampler(2, tex);
			_directionalBlurDraw.Draw(6, IndexType.UShort, _directionalBlurIndices);

		}

		void InitDrawCalls()
		{
			// Unit quad in 0..1 with two triangles; the stride of 8 in each Attrib call matches
			// the two floats per vertex.
			var quad = new Float2[] { new Float2(0, 0), new Float2(1, 0), new Float2(1, 1), new Float2(0, 1) };
			var indices = new ushort[] { 0, 1, 2, 2, 3, 0 };

			_clearColorIndices = new IndexBuffer(BufferConverters.ToBuffer(indices), BufferUsage.Immutable);
			_clearColorVertices = new VertexBuffer(BufferConverters.ToBuffer(quad), BufferUsage.Immutable);
			_multiplyDiffuseIndices = new IndexBuffer(BufferConverters.ToBuffer(indices), BufferUsage.Immutable);
			_multiplyDiffuseVertices = new VertexBuffer(BufferConverters.ToBuffer(quad), BufferUsage.Immutable);
			_blitBlurIndices = new IndexBuffer(BufferConverters.ToBuffer(indices), BufferUsage.Immutable);
			_blitBlurVertices = new VertexBuffer(BufferConverters.ToBuffer(quad), BufferUsage.Immutable);
			_blitBlendIndices = new IndexBuffer(BufferConverters.ToBuffer(indices), BufferUsage.Immutable);
			_blitBlendVertices = new VertexBuffer(BufferConverters.ToBuffer(quad), BufferUsage.Immutable);
			_blitIndices = new IndexBuffer(BufferConverters.ToBuffer(indices), BufferUsage.Immutable);
			_blitVertices = new VertexBuffer(BufferConverters.ToBuffer(quad), BufferUsage.Immutable);
			_directionalBlurIndices = new IndexBuffer(BufferConverters.ToBuffer(indices), BufferUsage.Immutable);
			_directionalBlurVertices = new VertexBuffer(BufferConverters.ToBuffer(quad), BufferUsage.Immutable);

			// Each draw call takes its program from the bundle registry by a fixed index; the cast
			// requires that entry to be a GL program.
			_clearColorDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(44));
			_multiplyDiffuseDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(45));
			_blitBlurDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(46));
			_blitBlendDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(47));
			_blitDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(48));
			_directionalBlurDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(49));
		}

	}
}
