namespace Uno.UI
{
	public enum Visibility
	{
		Visible,
		/// <summary>Not drawn, but still takes its space.</summary>
		Hidden,
		/// <summary>Not drawn and takes no space.</summary>
		Collapsed
	}

	public enum HorizontalAlignment
	{
		Left,
		Center,
		Right,
		Stretch
	}

	public enum VerticalAlignment
	{
		Top,
		Center,
		Bottom,
		Stretch
	}

	public enum CachingMode
	{
		/// <summary>The element decides whether to draw through its visual cache.</summary>
		Optimized,
		Never,
		Always
	}

	[System.Flags]
	public enum MeasureFlags
	{
		/// <summary>Fill the available size.</summary>
		Fill = 0,
		UseMinimumHorizontal = 1,
		UseMinimumVertical = 2
	}

	public enum DrawOrder
	{
		Forward,
		Backward
	}

	public enum Orientation
	{
		Horizontal,
		Vertical
	}
}
