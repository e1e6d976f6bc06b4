// Stand-in for the engine's graphics objects: textures, framebuffers and their pool, temporals,
// vertex and index buffers and the enums draw calls take. There is no GPU behind them; they keep
// sizes, formats and buffers, and the pool keeps real lock/release bookkeeping.
using System;
using System.Collections.Generic;
using Uno.Scenes;

namespace Uno.Graphics
{
	public enum Format
	{
		RGBA8888,
		RGBA16
	}

	public enum BufferUsage
	{
		Immutable,
		Dynamic
	}

	public enum BlendOperand
	{
		Zero,
		One,
		SrcColor,
		SrcAlpha,
		OneMinusSrcColor,
		OneMinusSrcAlpha,
		DestinationColor
	}

	public enum PolygonFace
	{
		None,
		Front,
		Back
	}

	public enum VertexAttributeType
	{
		Float,
		Float2,
		Float3,
		Float4
	}

	public enum IndexType
	{
		UShort
	}

	public class SamplerState
	{
		public static readonly SamplerState LinearClamp = new SamplerState();
		public static readonly SamplerState NearestClamp = new SamplerState();
	}

	public class Texture2D
	{
		public Int2 Size { get; private set; }

		public Texture2D(Int2 size)
		{
			Size = size;
		}
	}

	public class TextureCube
	{
		public int Size { get; private set; }

		public TextureCube(int size)
		{
			Size = size;
		}
	}

	public class Framebuffer
	{
		public Int2 Size { get; private set; }
		public Format Format { get; private set; }
		public bool HasDepth { get; private set; }
		public Texture2D ColorBuffer { get; private set; }

		public Framebuffer(Int2 size, Format format, bool hasDepth)
		{
			Size = size;
			Format = format;
			HasDepth = hasDepth;
			ColorBuffer = new Texture2D(size);
		}
	}

	public static class FramebufferPool
	{
		static readonly List<Framebuffer> _free = new List<Framebuffer>();
		static readonly List<Framebuffer> _locked = new List<Framebuffer>();

		public static int LockedCount { get { return _locked.Count; } }

		public static Framebuffer Lock(Format format, bool depth)
		{
			return Lock(Context.RenderTarget.Size, format, depth);
		}

		public static Framebuffer Lock(int width, int height, Format format, bool depth)
		{
			return Lock(new Int2(width, height), format, depth);
		}

		public static Framebuffer Lock(Int2 size, Format format, bool depth)
		{
			var fb = _free.Find(f => f.Size == size && f.Format == format && f.HasDepth == depth);
			if (fb != null)
				_free.Remove(fb);
			else
				fb = new Framebuffer(size, format, depth);
			_locked.Add(fb);
			return fb;
		}

		public static void Release(Framebuffer fb)
		{
			if (!_locked.Remove(fb))
				throw new Exception("Framebuffer released that is not locked");
			_free.Add(fb);
		}

		public static Temporal<Framebuffer> GetTemporal(int width, int height)
		{
			return new Temporal<Framebuffer>(new Framebuffer(new Int2(width, height), Format.RGBA8888, true));
		}
	}

	/// <summary>
	/// Holds an object for the frame it was made in, and for as many frames after as ExtendLife
	/// asks; once Context.FrameIndex passes that frame, the object is gone.
	/// </summary>
	public class Temporal<T> where T : class
	{
		T _object;
		int _lastFrame;

		public Temporal(T obj)
		{
			_object = obj;
			_lastFrame = Context.FrameIndex;
		}

		public bool HasObject { get { return _object != null && Context.FrameIndex <= _lastFrame; } }

		public T Object { get { return HasObject ? _object : null; } }

		public void Kill()
		{
			_object = null;
		}

		public void ExtendLife(int frames)
		{
			_lastFrame = Math.Max(_lastFrame, Context.FrameIndex + frames);
		}
	}

	// Vertex and index data stay with the caller's Buffer; there is no GPU to upload them to.
	public class VertexBuffer
	{
		public VertexBuffer(Buffer buffer, BufferUsage usage)
		{
		}
	}

	public class IndexBuffer
	{
		public IndexBuffer(Buffer buffer, BufferUsage usage)
		{
		}
	}
}
