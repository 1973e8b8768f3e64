/*
 * Modal property editor that opens the column designer form for a CybeLor grid, or for the
 * drop-down list grid inside a C1Combo. The form changes the grid's columns in place, so the
 * original value is always returned. When the dialog ends with OK, the change is reported to the
 * designer and the grid's columns are refreshed.
 */
using System;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using C1.Win.CybeLor;

/// <summary>
/// Modal editor for columns of a CybeLor or of the list inside a C1Combo.
/// </summary>
internal class ColumnEditor : UITypeEditor
{
	public ColumnEditor()
		: base()
	{
	}

	#region UITypeEditor

	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		if (context == null || context.Instance == null)
			return base.GetEditStyle(context);
		return UITypeEditorEditStyle.Modal;
	}

	public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider,
		object value)
	{
		if (context == null || context.Instance == null || provider == null)
			return value;

		C1Combo c1b = context.Instance as C1Combo;
		C1.Win.CybeLor.CybeLor c1l = context.Instance as C1.Win.CybeLor.CybeLor;

		// A CybeLor instance is used as it is, and a combo is replaced by its inner list. Any
		// other instance returns the value unchanged.
		if (c1l == null && c1b != null)
			c1l = c1b._dropDownList;

		if (c1l == null)
			return value;

		IWindowsFormsEditorService edSvc =
			(IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
		if (edSvc == null)
			return value;

		// Column and row selections are cleared before the form is built on this grid.
		c1l.SelectedCols.Clear();
		c1l.SelectedIndices.Clear();
		C1.Win.CybeLor.Design.GridColumnEditorForm2 sf = new C1.Win.CybeLor.Design.GridColumnEditorForm2(c1l);

		if (edSvc.ShowDialog(sf) == System.Windows.Forms.DialogResult.OK)
		{
			context.OnComponentChanged();
			c1l.RefreshColumns();
		}

		return value;
	}

	#endregion
}
