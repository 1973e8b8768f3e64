/*
 * Lets the designer edit a data column's expression in an expression editor form. The form is
 * created by type name from an assembly loaded at run time, and is driven by reflection:
 * DataSource, DataMember and Expression are set, and the form is shown modally. On OK the edited
 * expression is returned and the component is marked changed; otherwise the original value comes
 * back.
 */
using System;
using System.Data;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Win.GaldaTia;
using C1.Win.GaldaTia.Designer;

/// <summary>
/// A UITypeEditor for launching ExpressionEditor object for editing DataColumns.
/// </summary>
internal class ExpressionEditor2 : System.Drawing.Design.UITypeEditor
{
    AssemblyLoader _asyExpression;
	public ExpressionEditor2()
	{
		// If the loader can't be created, _asyExpression stays null and EditValue returns the
		// value unchanged.
		try
		{
            _asyExpression = new AssemblyLoader("C1.Win.ExpressionEditor", System.Reflection.Assembly.GetExecutingAssembly());
		}
		catch(Exception)
		{
		}
	}

	#region overrides
	public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		// The modal dialog is offered only when there is an instance to edit; otherwise the base
		// edit style applies.
		if(context != null && context.Instance != null)
			return UITypeEditorEditStyle.Modal;

		return base.GetEditStyle(context);
	}

	public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
	{
		if(context == null || context.Instance == null || provider == null)
			return value;

		C1DataColumn _col = context.Instance as C1DataColumn;
		if(_col == null)
			return value;

		IWindowsFormsEditorService _edSvc = (IWindowsFormsEditorService)(provider.GetService(typeof(IWindowsFormsEditorService)));
		if(_edSvc != null && _asyExpression != null)
		{
            Form frm = _asyExpression.CreateInstanceByName("C1.Win.ExpressionEditor.ExpressionEditorForm", null) as Form;
			if (frm != null)
			{
				Type frmtype = frm.GetType();

				// The grid supplies the data source and member, and it is found through the column
				// editor form that contains the frame.
				C1.Win.GaldaTia.GaldaTia _grd = _FindGridControl(_col.frame);
				if (_grd == null)
					return value;

				// setting the data source
				PropertyInfo frinfo = frmtype.GetProperty("DataSource");
				// If any of the three properties is missing, the original value is returned
				// without showing the form.
				if (frinfo == null)
					return value;
				frinfo.SetValue(frm, _grd.DataSource, null);
						
				// setting the data member
				frinfo = frmtype.GetProperty("DataMember"); 
				if (frinfo == null)
					return value;
				frinfo.SetValue(frm, _grd.DataMember, null);
						
				// setting the expression text
				frinfo = frmtype.GetProperty("Expression"); 
				if (frinfo == null)
					return value;
				// A null expression is passed to the form as an empty string.
				frinfo.SetValue(frm, (value == null)? "" : (string)value , null);
						
				if(_edSvc.ShowDialog(frm) == System.Windows.Forms.DialogResult.OK)
				{
					// getting the expression text
					value = frinfo.GetValue(frm, null);
					context.OnComponentChanged();		// force dirty state
				}
			}
		}

		return value;
	}

	#endregion

	private C1.Win.GaldaTia.GaldaTia _FindGridControl(Control c)
	{
		// The search climbs parent controls until it reaches a GridColumnEditorForm2 and asks that
		// form for its grid; with no such ancestor it returns null.
		Control ctrl = c.Parent;   // first parent is the property grid
		while(ctrl != null)
		{
			if(ctrl is GridColumnEditorForm2)
				break;
			ctrl = ctrl.Parent;
		}

		GridColumnEditorForm2 frm = ctrl as GridColumnEditorForm2;
    	if (frm != null)
			return frm.GetGridUser();

		return null;
	}
}
