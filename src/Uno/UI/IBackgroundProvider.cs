using Uno.Graphics;

namespace Uno.UI
{
	/// <summary>
	/// Supplies what has been drawn behind an element, such as a LayerPanel's earlier children.
	/// </summary>
	public interface IBackgroundProvider
	{
		Texture2D BackgroundTexture { get; }
		bool BackgroundChanged { get; }
	}
}
