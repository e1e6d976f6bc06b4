// Stand-in for the engine's scene graph: nodes, entities and components, transforms, camera
// frustums, the render context (passes, cameras, render targets) and the timeline. It does the real
// bookkeeping and maths; clearing and flushing touch no pixels.
using System;
using System.Collections.Generic;
using Uno.Graphics;

namespace Uno.Scenes
{
	public class Node
	{
		bool _initialized;

		public Node Parent { get; private set; }
		public NodeCollection Children { get; private set; }

		public Node()
		{
			Children = new NodeCollection(this);
		}

		internal void SetParent(Node parent)
		{
			Parent = parent;
		}

		public void Draw()
		{
			if (!_initialized)
			{
				_initialized = true;
				OnInitialize();
			}
			OnDraw();
		}

		protected virtual void OnInitialize()
		{
		}

		protected virtual void OnDraw()
		{
			for (int i = 0; i < Children.Count; i++)
				Children[i].Draw();
		}

		/// <summary>
		/// Calls action for this node and every descendant of type T, parents before children.
		/// </summary>
		public void TraverseType<T>(Action<T> action) where T : class
		{
			var t = this as T;
			if (t != null) action(t);
			for (int i = 0; i < Children.Count; i++)
				Children[i].TraverseType(action);
		}
	}

	public class NodeCollection
	{
		readonly Node _owner;
		readonly List<Node> _nodes = new List<Node>();

		internal NodeCollection(Node owner)
		{
			_owner = owner;
		}

		public int Count { get { return _nodes.Count; } }
		public Node this[int index] { get { return _nodes[index]; } }

		public void Add(Node node)
		{
			_nodes.Add(node);
			node.SetParent(_owner);
		}
	}

	public class Component
	{
		public Entity Entity { get; internal set; }
	}

	public class ComponentCollection
	{
		readonly Entity _owner;
		readonly List<Component> _components = new List<Component>();

		internal ComponentCollection(Entity owner)
		{
			_owner = owner;
		}

		public void Add(Component component)
		{
			_components.Add(component);
			component.Entity = _owner;
		}

		public T Get<T>() where T : Component
		{
			foreach (var c in _components)
				if (c is T) return (T)c;
			return null;
		}

		public void Each<T>(Action<T> action) where T : Component
		{
			foreach (var c in _components.ToArray())
				if (c is T) action((T)c);
		}
	}

	public class Entity : Node
	{
		public ComponentCollection Components { get; private set; }

		public Entity()
		{
			Components = new ComponentCollection(this);
		}

		public Transform Transform { get { return Components.Get<Transform>(); } }
		public Frustum Frustum { get { return Components.Get<Frustum>(); } }

		/// <summary>
		/// This entity's transform, else the nearest ancestor entity's.
		/// </summary>
		public Transform FindTransform()
		{
			for (Node n = this; n != null; n = n.Parent)
			{
				var e = n as Entity;
				if (e != null && e.Transform != null) return e.Transform;
			}
			return null;
		}
	}

	public class Transform : Component
	{
		public Float3 Position { get; set; }
		public Float4 Rotation { get; set; } = Quaternion.Identity;

		Transform ParentTransform
		{
			get
			{
				for (Node n = Entity == null ? null : Entity.Parent; n != null; n = n.Parent)
					if (n is Entity) return ((Entity)n).FindTransform();
				return null;
			}
		}

		/// <summary>
		/// Local rotation, then local translation, then the parent's world matrix.
		/// </summary>
		public Float4x4 World
		{
			get
			{
				var local = Matrix.Mul(Matrix.RotationQuaternion(Rotation), Matrix.Translation(Position));
				var parent = ParentTransform;
				return parent == null ? local : Matrix.Mul(local, parent.World);
			}
		}

		public Float3 AbsolutePosition
		{
			get { return World[3].XYZ; }
			set
			{
				var parent = ParentTransform;
				Position = parent == null ? value : Vector.TransformCoordinate(value, Matrix.Invert(parent.World));
			}
		}

		public Float4 AbsoluteRotationQuaternion
		{
			get
			{
				var parent = ParentTransform;
				return parent == null ? Rotation : Quaternion.Mul(parent.AbsoluteRotationQuaternion, Rotation);
			}
			set
			{
				var parent = ParentTransform;
				Rotation = parent == null ? value : Quaternion.Mul(Quaternion.Invert(parent.AbsoluteRotationQuaternion), value);
			}
		}
	}

	/// <summary>
	/// A camera's view volume. The camera looks down -Z of its entity; the projection is OpenGL's.
	/// </summary>
	public class Frustum : Component
	{
		public float FovDegrees { get; set; }
		public float Aspect { get; set; }
		public bool UseContextAspect { get; set; }
		public float ZNear { get; set; }
		public float ZFar { get; set; }

		public Frustum(float fovDegrees, float aspect, float zNear, float zFar)
		{
			FovDegrees = fovDegrees;
			Aspect = aspect;
			ZNear = zNear;
			ZFar = zFar;
		}

		public Float4x4 InverseView { get { return Entity.FindTransform().World; } }
		public Float4x4 View { get { return Matrix.Invert(InverseView); } }

		public Float4x4 Projection
		{
			get
			{
				var aspect = UseContextAspect ? ((Float2)Context.Viewport.Size).Ratio : Aspect;
				return Matrix.PerspectiveRH(Math.DegreesToRadians(FovDegrees), aspect, ZNear, ZFar);
			}
		}

		public Float4x4 InverseProjection { get { return Matrix.Invert(Projection); } }
		public Float4x4 ViewProjection { get { return Matrix.Mul(View, Projection); } }
	}

	public class Pass
	{
	}

	public class DefaultPass : Pass
	{
	}

	public class DepthPass : Pass
	{
	}

	/// <summary>
	/// The render state the scene draws into. With nothing pushed: the default pass, no camera, and
	/// the window's 1280x720 back buffer.
	/// </summary>
	public static class Context
	{
		static readonly Pass _defaultPass = new DefaultPass();
		static readonly Stack<Pass> _passes = new Stack<Pass>();
		static readonly Stack<Entity> _cameras = new Stack<Entity>();
		static readonly Stack<Framebuffer> _targets = new Stack<Framebuffer>();
		static readonly Stack<float> _multipliers = new Stack<float>();
		static Framebuffer _backBuffer;

		public static int FrameIndex { get; internal set; }

		public static Pass Pass { get { return _passes.Count > 0 ? _passes.Peek() : _defaultPass; } }
		public static void PushPass(Pass pass) { _passes.Push(pass); }
		public static void PopPass() { _passes.Pop(); }

		public static Entity Camera { get { return _cameras.Count > 0 ? _cameras.Peek() : null; } }
		public static void PushCamera(Entity camera) { _cameras.Push(camera); }
		public static void PopCamera() { _cameras.Pop(); }

		public static Framebuffer RenderTarget
		{
			get
			{
				if (_targets.Count > 0) return _targets.Peek();
				return _backBuffer = _backBuffer ?? new Framebuffer(new Int2(1280, 720), Format.RGBA8888, true);
			}
		}

		public static void PushRenderTarget(Framebuffer target) { _targets.Push(target); }
		public static void PushRenderTarget(Framebuffer target, bool depth) { _targets.Push(target); }
		public static void PopRenderTarget() { _targets.Pop(); }

		public static Recti Viewport { get { return new Recti(new Int2(0, 0), RenderTarget.Size); } }

		public static void Clear(Float4 color)
		{
		}

		public static void Clear(Float4 color, float depth)
		{
		}

		public static void Flush()
		{
		}

		public static float ResolutionMultiplier { get { return _multipliers.Count > 0 ? _multipliers.Peek() : 1; } }
		public static void PushResolutionMultiplier(float multiplier) { _multipliers.Push(multiplier); }
		public static void PopResolutionMultiplier() { _multipliers.Pop(); }
	}

	/// <summary>
	/// A timeline of a given length. Started is raised by Start; Stopped once, when the time reaches
	/// the length.
	/// </summary>
	public class Animation
	{
		bool _playing;

		public event Action Started;
		public event Action Stopped;

		public double Length { get; private set; }
		public double CurrentTime { get; private set; }

		public Animation(double length)
		{
			Length = length;
		}

		public void Start()
		{
			_playing = true;
			if (Started != null) Started();
		}

		public void Tick(double delta)
		{
			if (!_playing) return;
			CurrentTime += delta;
			if (CurrentTime < Length - 1e-9) return;
			CurrentTime = Length;
			_playing = false;
			if (Stopped != null) Stopped();
		}
	}
}
