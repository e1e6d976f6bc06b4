// Stand-in for the engine's styling system: style properties with defaults and flags, and objects
// that hold local values. There are no style sheets; a class supplies its defaults through
// GetClassDefaultValue. Values are resolved on every read, so the Cache flag keeps nothing and
// InvalidateStyle has nothing to drop.
using System.Collections.Generic;

namespace Uno.Styling
{
	[System.Flags]
	public enum PropertyFlags
	{
		None = 0,
		Inherit = 1,
		Cache = 2
	}

	public static class Style
	{
		/// <summary>
		/// Returned by GetClassDefaultValue when the class has no default for a property.
		/// </summary>
		public static readonly object NoValue = new object();
	}

	public interface IStyleProperty
	{
		object DefaultValue { get; }
		PropertyFlags Flags { get; }
	}

	public class StylePropertyChangedArgs
	{
		public object OldValue { get; private set; }
		public object NewValue { get; private set; }

		public StylePropertyChangedArgs(object oldValue, object newValue)
		{
			OldValue = oldValue;
			NewValue = newValue;
		}
	}

	public delegate void StylePropertyChangedHandler(Styleable obj, StylePropertyChangedArgs args);

	public class StyleProperty<TOwner, T> : IStyleProperty
	{
		readonly T _defaultValue;
		readonly PropertyFlags _flags;

		internal StylePropertyChangedHandler Changed { get; private set; }

		public StyleProperty(T defaultValue, PropertyFlags flags, StylePropertyChangedHandler changed = null)
		{
			_defaultValue = defaultValue;
			_flags = flags;
			Changed = changed;
		}

		object IStyleProperty.DefaultValue { get { return _defaultValue; } }
		PropertyFlags IStyleProperty.Flags { get { return _flags; } }
	}

	public class Styleable
	{
		readonly Dictionary<IStyleProperty, object> _values = new Dictionary<IStyleProperty, object>();

		protected virtual Styleable StyleParent { get { return null; } }

		protected virtual object GetClassDefaultValue(IStyleProperty property)
		{
			return Style.NoValue;
		}

		/// <summary>
		/// True when this object holds a local value for the property.
		/// </summary>
		public bool HasValue(IStyleProperty property)
		{
			return _values.ContainsKey(property);
		}

		public T GetValue<TOwner, T>(StyleProperty<TOwner, T> property)
		{
			return (T)Resolve(property);
		}

		object Resolve(IStyleProperty property)
		{
			// The local value, else the class default, else (for Inherit) the style parent's value,
			// else the property default.
			object value;
			if (_values.TryGetValue(property, out value))
				return value;

			value = GetClassDefaultValue(property);
			if (value != Style.NoValue)
				return value;

			var parent = StyleParent;
			if ((property.Flags & PropertyFlags.Inherit) == PropertyFlags.Inherit && parent != null)
				return parent.Resolve(property);

			return property.DefaultValue;
		}

		public void SetValue<TOwner, T>(StyleProperty<TOwner, T> property, T value)
		{
			var oldValue = GetValue(property);
			_values[property] = value;

			if (property.Changed != null)
				property.Changed(this, new StylePropertyChangedArgs(oldValue, value));

			OnStylePropertyChanged(property);
		}

		public virtual void InvalidateStyle()
		{
		}

		protected virtual void OnStylePropertyChanged(object property)
		{
		}
	}
}
