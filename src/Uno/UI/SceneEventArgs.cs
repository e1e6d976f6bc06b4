/*
 * Event argument types that INode.RaiseEvent delivers, with a handler delegate for most of them.
 * Only the type tells one event from another, since no subclass adds data. Input.FocusedObject
 * raises LostFocusArgs on the old element first, then GotFocusArgs on the new one.
 */
namespace Uno.UI
{
	public class SceneEventArgs
	{
		public bool IsHandled { get; set; }
	}

	public class PointerMoveArgs : SceneEventArgs { }
	public class PointerDownArgs : SceneEventArgs { }
	public class PointerUpArgs : SceneEventArgs { }
	public class KeyDownArgs : SceneEventArgs { }
	public class KeyUpArgs : SceneEventArgs { }
	public class TextInputArgs : SceneEventArgs { }
	public class GotFocusArgs : SceneEventArgs { }
	public class LostFocusArgs : SceneEventArgs { }

	public delegate void SceneEventHandler(object sender, SceneEventArgs args);
	public delegate void PointerMoveHandler(object sender, PointerMoveArgs args);
	public delegate void PointerDownHandler(object sender, PointerDownArgs args);
	public delegate void PointerUpHandler(object sender, PointerUpArgs args);
	public delegate void KeyDownHandler(object sender, KeyDownArgs args);
	public delegate void KeyUpHandler(object sender, KeyUpArgs args);
	public delegate void TextInputHandler(object sender, TextInputArgs args);
}
