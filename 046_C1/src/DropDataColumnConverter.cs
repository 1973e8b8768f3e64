using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Xml.Serialization;

/// <summary>
/// Property converter for C1DropDataColumn
/// </summary>
class DropDataColumnConverter : ExpandableObjectConverter
{
	/// <summary>
	/// Space-separated list of hidden property names; matched by substring, so any property whose
	/// name appears inside this text is also hidden.
	/// </summary>
	string removeProp = "ButtonPicture EditMask EditMaskUpdate FilterButtonPicture FilterText DropDown";
#region Structors
	public DropDataColumnConverter()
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
		// String conversion is refused so the column shows only as an expandable object, never
		// edited as text.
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
			// IndexOf is a substring test, so short names contained in longer entries are filtered
			// too.
			if(removeProp.IndexOf(p.Name) == -1)
				result.Add(p);
		}
		return result;
	}
#endregion
}
