/*
 * Provides a type editor that opens GridStyleEditorForm modally for a GridStyleCollection property
 * in the designer. The modal style is offered only when an instance is being edited, and the value
 * comes back unchanged if the context, the editor service or the collection is missing. The dialog
 * edits the collection in place, so the same object is returned, and OK also reports a component
 * change so the designer records it.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Resources;
using C1.Win.CybeLor;
using C1.Win.CybeLor.Design;

/// <summary>
/// Provides a type editor that uses a Style visual designer.
/// </summary>
internal class GridStyleEditor : UITypeEditor
{
	/// <summary>
	/// Default constructor creates a GridStyleEditor instance.
	/// </summary>
    public GridStyleEditor()
	{
	}

	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		if (context != null && context.Instance != null)
		{
			return UITypeEditorEditStyle.Modal;
		}
		return base.GetEditStyle(context);
	}

	public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
	{
		if (context == null || context.Instance == null || provider == null)
		{
			return value;
		}
		IWindowsFormsEditorService svc = 
			(IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
		if (svc == null)
		{
			return value;
		}

        GridStyleCollection gridStyleCollection = value as GridStyleCollection;
        if (gridStyleCollection == null)
		{
			return value;
		}

        GridStyleEditorForm dlg = new C1.Win.CybeLor.Design.GridStyleEditorForm(gridStyleCollection);
		if (svc.ShowDialog(dlg) == System.Windows.Forms.DialogResult.OK)
		{
			context.OnComponentChanged();
		}

        return gridStyleCollection;
	}
}
