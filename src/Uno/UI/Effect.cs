using Uno.Graphics;

namespace Uno.UI
{
	/// <summary>
	/// A post effect on an element: the element draws into its visual cache and the effect
	/// composites that texture.
	/// </summary>
	public abstract class Effect
	{
		/// <summary>The element the effect was last drawn for.</summary>
		public Element Element { get; set; }

		/// <summary>True when the effect has nothing to do and the element composites its cache as usual.</summary>
		public abstract bool ShouldBypass { get; }

		public abstract void Composit(Texture2D texture, Float2 position);
	}
}
