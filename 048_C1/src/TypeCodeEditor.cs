/*
 * Drop-down editor that picks a Type from the TypeCode values. The current type's code is
 * preselected in one list box that is reused for every edit. A click closes the drop-down, and the
 * chosen name is mapped back to a Type.
 */
using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

internal class TypeCodeEditor : UITypeEditor
{
	/// <summary>
	/// Kept in a field so that lb_Click can close the drop-down that EditValue opened.
	/// </summary>
	private IWindowsFormsEditorService _es;
	private ListBox lb;
	public TypeCodeEditor()
	{
		lb = new ListBox();
		lb.BorderStyle = BorderStyle.None;
		lb.Click += new EventHandler(lb_Click);
		foreach (TypeCode tc in Enum.GetValues(typeof(TypeCode)))
			lb.Items.Add(tc);
	}

	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		if (context == null || context.Instance == null)
			return base.GetEditStyle(context);
		return UITypeEditorEditStyle.DropDown;
	}

	public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider,
		object value)
	{
		if (context == null || context.Instance == null || provider == null)
			return value;

		_es = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
		if (_es == null)
			return value;
		lb.SelectedItem = Type.GetTypeCode((Type)value);
		_es.DropDownControl(lb);
		try
		{
			// DropDownControl returns only after the drop-down closes. A choice such as Int32
			// becomes "System.Int32", which resolves to typeof(int).
			value = Type.GetType("System." + lb.Text);
		}
		catch { }
		return value;
	}

	private void lb_Click(object sender, EventArgs e)
	{
		if (_es != null)
			_es.CloseDropDown();
	}
}
