namespace Uno.UI
{
	/// <summary>
	/// Behaviour attached to an element. An event hook that returns true consumes the event: the
	/// element's own handler does not run and the event does not bubble.
	/// </summary>
	public class Behavior
	{
		public virtual void OnAttached(Element element) { }
		public virtual void OnDetached() { }
		public virtual void OnUpdate() { }
		public virtual void OnDraw(Float2 position) { }

		public virtual bool OnPointerMove(PointerMoveArgs args) { return false; }
		public virtual bool OnPointerDown(PointerDownArgs args) { return false; }
		public virtual bool OnPointerUp(PointerUpArgs args) { return false; }
		public virtual bool OnKeyDown(KeyDownArgs args) { return false; }
		public virtual bool OnKeyUp(KeyUpArgs args) { return false; }
		public virtual bool OnTextInput(TextInputArgs args) { return false; }
	}
}
