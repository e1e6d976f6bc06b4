namespace Uno.UI
{
	public static class Input
	{
		static Element _focusedObject;

		/// <summary>
		/// The element that takes key and text events. Changing it raises LostFocusArgs on the old
		/// element and then GotFocusArgs on the new one.
		/// </summary>
		public static Element FocusedObject
		{
			get { return _focusedObject; }
			set
			{
				var old = _focusedObject;
				if (old == value)
					return;

				_focusedObject = value;

				if (old != null)
					old.RaiseEvent(new LostFocusArgs());
				if (value != null)
					value.RaiseEvent(new GotFocusArgs());
			}
		}
	}
}
