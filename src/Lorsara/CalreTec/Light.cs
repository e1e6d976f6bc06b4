using Uno;
using Uno.Graphics;
using Uno.Scenes;

namespace Lorsara.CalreTec
{
	/// <summary>
	/// Renderers that handle each kind of light.
	/// </summary>
	public interface ILightVisitor
	{
		void Visit(PointLight light);
		void Visit(SpotLight light);
	}

	/// <summary>
	/// A light placed by its entity's transform. CalreTec finds lights among the entities under it
	/// and hands each to its renderers.
	/// </summary>
	public abstract class Light : Component
	{
		public Float3 Color { get; set; }

		public float Intensity { get; set; }

		/// <summary>
		/// The point light's radius: light fades linearly to nothing there. A spot light reaches to
		/// its frustum's far plane instead.
		/// </summary>
		public float Range { get; set; }

		public Float3 SpecularColor { get; set; }

		public bool CastsShadows { get; set; }

		/// <summary>
		/// When set, the light also adds this cube map as reflections within its reach.
		/// </summary>
		public TextureCube EnvironmentMap { get; set; }

		protected Light()
		{
			Color = new Float3(1);
			Intensity = 1;
			Range = 10;
			SpecularColor = new Float3(1);
		}

		public abstract void Accept(ILightVisitor visitor);
	}

	/// <summary>
	/// Shines in every direction from the entity's position, out to Range.
	/// </summary>
	public class PointLight : Light
	{
		public override void Accept(ILightVisitor visitor)
		{
			visitor.Visit(this);
		}
	}

	/// <summary>
	/// Shines down the entity's -Z. The entity carries a Frustum: its field of view is the cone,
	/// its far plane the reach, and its view and projection are the light's.
	/// </summary>
	public class SpotLight : Light
	{
		public override void Accept(ILightVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
