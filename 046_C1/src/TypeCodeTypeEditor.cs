/*
 * Offers a borderless drop-down list of every TypeCode value for editing a Type-valued property.
 * EditValue preselects the current type's code and opens the list. A click closes it, and the
 * chosen name is turned back into a Type.
 */
using System;

using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;

internal class TypeCodeTypeEditor : UITypeEditor
{
	/// <summary>
	/// Kept in a field so OnListClick can close the drop-down that EditValue opened.
	/// </summary>
	private IWindowsFormsEditorService service1 ;
	private ListBox listBox;

	public TypeCodeTypeEditor() : base()
	{
		// create a listbox watch it's click withing our handler
		// and fill with the data types as TypeCodes
		listBox = new ListBox();
		listBox.BorderStyle = BorderStyle.None;
		listBox.Click += new EventHandler(this.OnListClick);
		foreach (object t in Enum.GetValues(typeof(TypeCode)))
		{
			listBox.Items.Add(t);
		}
	}

	public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
	{
		if (context == null || context.Instance == null)
		{
			return base.GetEditStyle(context);
		}
		return UITypeEditorEditStyle.DropDown;
	}

	public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
	{
		if (context == null || context.Instance == null || provider == null)
			return value;

		service1 = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
		if (service1 == null)
		{
			return value;
		}

		listBox.SelectedItem = Type.GetTypeCode((Type) value);
		service1.DropDownControl(listBox);
		try
		{
			// The TypeCode name maps to a type in the System namespace, e.g. Int32 gives
			// "System.Int32".
			value = Type.GetType("System." + listBox.Text);
		}
		catch{}
		return value;		
	}

	private void OnListClick(object sender, EventArgs e)
	{
		if (service1 != null)
		{
			service1.CloseDropDown();
		}
	}
}
