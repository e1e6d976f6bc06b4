using System.Collections.Generic;

namespace Uno.UI
{
	/// <summary>
	/// The children of a node. Adding or removing a child tells it the owner.
	/// </summary>
	public class NodeCollection<T> where T : INode
	{
		readonly INode _owner;
		readonly List<T> _items = new List<T>();

		public NodeCollection(INode owner)
		{
			_owner = owner;
		}

		public int Count { get { return _items.Count; } }

		public T this[int index] { get { return _items[index]; } }

		public void Add(T item)
		{
			_items.Add(item);
			item.OnAdded(_owner);
		}

		public bool Remove(T item)
		{
			if (!_items.Remove(item))
				return false;

			item.OnRemoved(_owner);
			return true;
		}
	}
}
