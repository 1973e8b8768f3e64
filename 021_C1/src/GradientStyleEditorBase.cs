using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1ChartBase;

/// <summary>
/// Drop-down editor of a gradient style property: lists the names of the property's enum and
/// gives back the member picked.
/// </summary>
internal class GradientStyleEditorBase : BaseEnumEditor
{
	private Type _enumType = typeof(C1.Win.C1Chart.GradientStyleEnum);

	protected override void FillListBox(ListBox listbox, ITypeDescriptorContext context)
	{
		if (context != null && context.PropertyDescriptor != null && context.PropertyDescriptor.PropertyType.IsEnum)
			_enumType = context.PropertyDescriptor.PropertyType;
		listbox.Items.AddRange(Enum.GetNames(_enumType));
	}

	protected override string stringFromObject(object obj)
	{
		return obj.ToString();
	}

	protected override object objectFromString(string str)
	{
		return Enum.Parse(_enumType, str);
	}
}
