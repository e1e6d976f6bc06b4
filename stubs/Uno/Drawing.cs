// Stand-in for the engine's 2D drawing library: no pixels. Each primitive counts its draws.
using Uno.Graphics;
using Uno.UI;

namespace Uno.Drawing
{
	public class Brush
	{
		public Element TargetElement { get; set; }
		public Texture2D TargetTexture { get; set; }
	}

	public class Font
	{
	}

	public static class RoundedRectangle
	{
		public static int Draws;

		public static void Draw(Float2 position, Float2 size, Brush brush, float cornerRadius)
		{
			Draws++;
		}
	}

	public static class ImageRectangle
	{
		public static int Draws;

		public static void Draw(Float2 position, Float2 size, Float2 texCoordOffset, Float2 texCoordScale, Brush brush)
		{
			Draws++;
		}
	}

	public static class Scale9Rectangle
	{
		public static int Draws;

		public static void Draw(Float2 position, Float2 size, Int2 textureSize, Brush brush, Float4 margin)
		{
			Draws++;
		}
	}

	public class Compositor
	{
		public static readonly Compositor Instance = new Compositor();

		public int Draws;

		/// <summary>
		/// Draws the element's visual cache at the position.
		/// </summary>
		public void Composit(Element element, Float2 position)
		{
			Draws++;
		}
	}
}
