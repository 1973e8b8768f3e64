using System.ComponentModel;

/// <summary>
/// Property look-ups of the ribbon's design-time floaties.
/// </summary>
internal static class DesignerUtils
{
	/// <summary>Gets the named property of a component, or null when it has none.</summary>
	internal static PropertyDescriptor GetProperty(object component, string name)
	{
		return component != null ? TypeDescriptor.GetProperties(component)[name] : null;
	}

	/// <summary>Gets the named property of a component, or null when it has none.</summary>
	internal static PropertyDescriptor FindProperty(object component, string name)
	{
		return GetProperty(component, name);
	}
}
