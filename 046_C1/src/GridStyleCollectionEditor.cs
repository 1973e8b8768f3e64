/*
 * Property editor that opens GridStyleEditorForm on a grid style collection as a modal dialog. The
 * form edits the collection in place and undoes its own edits on Cancel, so the editor hands back
 * the same collection and reports a component change only after OK.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using C1.Win.GaldaTia;
using C1.Win.GaldaTia.Design;
using C1.Win.GaldaTia.Designer;

internal class GridStyleCollectionEditor : UITypeEditor
{
    public GridStyleCollectionEditor()
    {
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {			
	     // Without a context and instance the base edit style is used, so no dialog button is
	     // offered.
	     if (context == null || context.Instance == null)
        {
            return base.GetEditStyle(context);
        }
		
	    return UITypeEditorEditStyle.Modal;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
        if (context == null || context.Instance == null || provider == null)
        {
            // Missing context, provider or editor service leaves the value untouched.
            return value;
        }

        System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
        
		if (edSvc == null)
        {
            return value;
        }

        GridStyleCollection styles = value as GridStyleCollection;			
		if (styles == null)
			return value;

		GridStyleEditorForm dlg = new GridStyleEditorForm(styles);

		// OnComponentChanged tells the designer the collection changed so the edit is recorded.
		if (edSvc.ShowDialog(dlg) == DialogResult.OK)
            context.OnComponentChanged();

		return styles;
    }
}
