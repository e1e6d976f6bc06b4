namespace Uno.UI
{
	/// <summary>
	/// The base of elements that are built from other elements, such as Panel.
	/// </summary>
	public class Control : Element
	{
	}
}
