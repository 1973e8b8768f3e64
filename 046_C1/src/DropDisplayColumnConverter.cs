using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Xml.Serialization;

/// <summary>
/// Property converter for C1DropDisplayColumn
/// </summary>
class DropDisplayColumnConverter : ExpandableObjectConverter
{
	/// <summary>
	/// Space-separated names hidden from the property grid; substring matching means a name such as
	/// Button also matches inside ButtonText.
	/// </summary>
	string removeProp = "AutoDropDown AutoComplete DropDownList EditorStyle Height AllowFocus Locked Merge SubLine Collapse ButtonText " + 
		"ButtonAlways Button FilterButton ButtonHeader ButtonFooter";
#region Structors
	public DropDisplayColumnConverter()
	{
	}

	/// <summary>
	/// Can convert from dervative classses or not
	/// </summary>
	/// <param name="context"></param>
	/// <param name="t"></param>
	/// <returns></returns>
	public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
	{
		// Refusing strings keeps the column shown as an expandable object only.
		if (t == typeof(string))
			return false;
		return base.CanConvertFrom(context, t);
	}

	/// <summary>
	/// Can convert to dervative classses or not
	/// </summary>
	/// <param name="context"></param>
	/// <param name="t"></param>
	/// <returns></returns>
	public override bool CanConvertTo(ITypeDescriptorContext context, Type t)
	{
		if (t == typeof(string))
			return false;
		return base.CanConvertTo(context, t);
	}

	public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object obj, System.Attribute[] attributes)
	{
		PropertyDescriptorCollection pdc = base.GetProperties(context, obj, attributes);
		PropertyDescriptorCollection result = new PropertyDescriptorCollection(null);
				
		foreach (PropertyDescriptor p in pdc)
		{
			// Any property whose name occurs anywhere in the list text is left out.
			if(removeProp.IndexOf(p.Name) == -1)
				result.Add(p);
		}
		return result;
	}
#endregion
}
