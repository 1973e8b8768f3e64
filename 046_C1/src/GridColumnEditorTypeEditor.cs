using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using C1.Win.GaldaTia;
using C1.Win.GaldaTia.Designer;

/// <summary>
/// Opens the modal column editor for a GaldaTia from a property grid; edits the grid in place
/// and hands back the original value object.
/// </summary>
internal class GridColumnEditorTypeEditor : UITypeEditor
{
	public GridColumnEditorTypeEditor()
	{
	}

	public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
	{
		// Without a context or instance there is nothing to edit, so the base style is used.
		if (context == null || context.Instance == null)
		{
			return base.GetEditStyle(context);
		}
		return UITypeEditorEditStyle.Modal;
	}

	public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
	{
		if (context == null || context.Instance == null || provider == null)
			return value;

		// Only a GaldaTia instance can be edited; any other instance leaves the value
		// unchanged.
		GaldaTia grid = context.Instance as GaldaTia;
		if (grid == null)
		{
			return value;
		}
	
		IWindowsFormsEditorService editorService = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));
		if (editorService == null)
		{
			return value;
		}

		// The editor form comes from GetEditorForm for this grid rather than being constructed
		// here.
		GridColumnEditorForm2 editorForm = GridColumnEditorForm2.GetEditorForm(grid);
					
		// Blocks until the dialog closes; the form's changes are applied to the grid while it is
		// open.
		System.Windows.Forms.DialogResult dialog = editorService.ShowDialog(editorForm);

		// Set after ShowDialog, so it affects later showings of the same form, not this one.
		editorForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

		if (dialog == System.Windows.Forms.DialogResult.OK)
		{
			// The designer is told about changes only on OK, so Cancel leaves the component
			// unmarked.
			context.OnComponentChanged();
		}
		// The same object is always returned; any edit is made to the grid itself, not by swapping
		// the value.
		return value;		
	}
}
