/*
 * Provides a modal property-grid editor for double[,] values. It gets the Windows Forms editor
 * service, opens FloatArray2DEditorForm on the matrix, and on OK returns the form's values and
 * reports the component change.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using C1.Win.C1Chart3D;

/// <summary>
/// UITypeEditor implementation for double[,] type that shows FloatArray2DEditorForm form.
/// </summary>
internal class ChartDataEditor : UITypeEditor
{
	private IWindowsFormsEditorService _edSvc = null;

	public ChartDataEditor()
	{
	}

	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		// Modal editing is offered only when an instance is being edited; otherwise the base style
		// applies.
		if(context!=null && context.Instance!=null)
		{
			return UITypeEditorEditStyle.Modal;
		}
		return base.GetEditStyle (context);
	}

	public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object val)
	{
		if (context!=null && context.Instance!=null && provider!=null)
		{
			_edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
									  
			if (_edSvc!=null)
			{
				double[,] matrix = (double[,])val;

				if (matrix!=null)
				{
					// The instance may be a grid itself, or a data object whose Set is a grid.
					Chart3DDataSetGrid grid = context.Instance as Chart3DDataSetGrid;
					Chart3DData data = context.Instance as Chart3DData;
					if (data != null)
						grid = data.Set as Chart3DDataSetGrid;
					// The grid's Hole value marks missing cells in the form; float.MaxValue is
					// used when no grid is found.
					double nullValue = (grid != null) ? grid.Hole : float.MaxValue;
					FloatArray2DEditorForm form = new FloatArray2DEditorForm (matrix, nullValue);
					if (grid != null)
					{
						form.ColumnLabels = grid.GetColumnValues();
						form.RowLabels = grid.GetRowValues();
					}

					// On any result other than OK, the original value is returned and no change is
					// raised.
					if (_edSvc.ShowDialog(form) == DialogResult.OK)
					{
						val = form.Values;
						context.OnComponentChanged();
					}
				}
			}
		}

		return val;
	}
}
