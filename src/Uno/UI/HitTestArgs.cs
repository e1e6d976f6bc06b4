using System.Collections.Generic;

namespace Uno.UI
{
	public class HitTestArgs
	{
		readonly List<Element> _hits = new List<Element>();

		public HitTestArgs(Float2 pointCoord)
		{
			PointCoord = pointCoord;
		}

		/// <summary>The point tested, in absolute coordinates.</summary>
		public Float2 PointCoord { get; private set; }

		/// <summary>The elements hit, in the order they were tested: the topmost first.</summary>
		public IReadOnlyList<Element> Hits { get { return _hits; } }

		public void Hit(Element element)
		{
			_hits.Add(element);
		}
	}
}
