// Stand-in for the engine's designer attributes: markers that a visual editor reads. They carry
// their arguments and do nothing else.
using System;

namespace Uno.Designer
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class HideAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class GroupAttribute : Attribute
	{
		public GroupAttribute(string name)
		{
		}
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class DesignerNameAttribute : Attribute
	{
		public DesignerNameAttribute(string name)
		{
		}
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}

		public RangeAttribute(float min, float max, int decimals)
		{
		}
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class ColorAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class ExtensionAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class PrimaryAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class ContentAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class InlineAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class SpawnsAttribute : Attribute
	{
		public SpawnsAttribute(string type, string property)
		{
		}
	}
}
