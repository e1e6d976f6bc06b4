namespace Uno.UI
{
	/// <summary>
	/// A node of the UI tree: it is told when it joins or leaves a parent, and takes events.
	/// </summary>
	public interface INode
	{
		void OnAdded(INode parent);
		void OnRemoved(INode parent);
		void RaiseEvent(SceneEventArgs args);
	}
}
