/*
 * Builds a three-child StackPanel tree and wires PointerDown handlers on the root and the button.
 * It draws the tree once, then prints each child's actual position and size and both draw
 * counters. Finally it hit-tests one point and raises a pointer-down on the first element hit.
 */
using System;
using Uno;
using Uno.Drawing;
using Uno.Graphics;
using Uno.UI;

// Lays out a small UI on the 1280x720 back buffer, draws it once, then hit-tests a point and
// raises a pointer-down on the element hit.
static class Program
{
	static void Main()
	{
		var root = new StackPanel();
		// A single-value Float4 gives all four padding sides 10.
		root.SetValue(Element.PaddingProperty, new Float4(10f));

		var header = new Element();
		header.SetValue(Element.MarginProperty, new Float4(5f));
		header.SetValue(Element.HeightProperty, 40f);

		var button = new Element();
		button.SetValue(Element.MarginProperty, new Float4(0f, 10f, 0f, 10f));
		button.SetValue(Element.WidthProperty, 200f);
		button.SetValue(Element.HeightProperty, 60f);
		button.HorizontalAlignment = HorizontalAlignment.Center;

		var image = new Image();
		image.SetValue(Image.TextureProperty, new Texture2D(new Int2(64, 32)));
		image.SetValue(Image.StretchDirectionProperty, StretchDirection.DownOnly);

		root.Children.Add(header);
		root.Children.Add(button);
		root.Children.Add(image);

		// Both handlers print when they run, so the output shows whether the pointer-down raised
		// on the hit element also reaches the root.
		root.PointerDown += (sender, args) => Console.WriteLine("handler ran: root.PointerDown");
		button.PointerDown += (sender, args) => Console.WriteLine("handler ran: button.PointerDown");

		root.Draw();

		Print("header", header);
		Print("button", button);
		Print("image", image);
		Console.WriteLine("rectangles drawn: " + RoundedRectangle.Draws + ", image rectangles drawn: " + ImageRectangle.Draws);

		var point = new Float2(600f, 100f);
		var hitTest = new HitTestArgs(point);
		root.HitTest(hitTest);

		// Only the first hit counts. An empty list leaves hit null, which prints "nothing" and
		// skips the raise below.
		var hit = hitTest.Hits.Count > 0 ? hitTest.Hits[0] : null;
		var name = hit == header ? "header" : hit == button ? "button" : hit == image ? "image" : "nothing";
		Console.WriteLine("hit at (" + point + "): " + name);

		if (hit != null)
			hit.RaiseEvent(new PointerDownArgs());
	}

	/// <summary>
	/// Called only after root.Draw, so it reports the actual values as they stand after that draw.
	/// </summary>
	static void Print(string name, Element element)
	{
		Console.WriteLine(name + ": position (" + element.ActualPosition + "), size (" + element.ActualSize + ")");
	}
}
