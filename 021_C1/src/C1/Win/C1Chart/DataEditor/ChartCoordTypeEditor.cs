/*
 * Lets a property grid edit a chart's coordinate data in the same Chart2dDataEditor dialog that is
 * used for series data. A ChartCoordArray appears either as a single column or, for the PointF
 * kind, as both X and Y of its holder. A ChartCoordHolder appears as its X and Y arrays. The Save
 * methods read the columns by position in the order Load wrote them, then EditValue flags the
 * chart wizard when the holder belongs to a chart group.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Reflection;
using System.Drawing.Design;
using System.Windows.Forms;

namespace C1.Win.C1Chart.DataEditor
{
	/// <summary>
	/// Modal UITypeEditor that opens the grid dialog for a ChartCoordArray or ChartCoordHolder and
	/// writes the edited columns back when the dialog returns OK.
	/// </summary>
	public class ChartCoordTypeEditor : UITypeEditor
	{
		IWindowsFormsEditorService edSvc;

		public ChartCoordTypeEditor()
		{
		}

		/// <summary>
		/// Modal applies only when a component instance is being edited.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle (context);
		}

		/// <summary>
		/// Copies the coordinates out converted to dataType, starting empty when CopyDataOut
		/// returns null; holes are recognized by the array's own IsHole.
		/// </summary>
		static internal EditorColumn CreateColumnData(string name, System.Type dataType, ChartCoordArray coordData)
		{
			EditorColumn.HolePredicate del = null;
			del = new EditorColumn.HolePredicate(coordData.IsHole);

			EditorColumn column = new EditorColumn(name, dataType, coordData.Hole, del);
			object values = coordData.CopyDataOut(dataType);
			if (values == null)
			{
				values = Array.CreateInstance(dataType,0);
			}
			column.Data = (Array)values;
			return column;
		}

		/// <summary>
		/// Keeps the array's own element type.
		/// </summary>
		static internal EditorColumn CreateColumnData(string name, ChartCoordArray coordData)
		{
			EditorColumn.HolePredicate del = null;
			del = new EditorColumn.HolePredicate(coordData.IsHole);

			object values = coordData.CopyDataOut();
			if (values == null)
			{
				values = Array.CreateInstance(coordData.DataType,0);
			}
			return new EditorColumn(name, values, coordData.Hole, del);
		}

		static internal void LoadCoordArrayData(object context, Chart2dDataEditor dataEditor)
		{
			ChartCoordArray dv = (ChartCoordArray)context;
			

			string dimensionString = dv.AxisName;
			dataEditor.Text = dimensionString + Localizer.GetString(" data for ") + dv.chartHolder.Label;

			// PointF coordinates are edited as two float columns built from the holder's X and Y,
			// not from this array alone.
			if(dv.kind.Equals(ChartCoordData.CoordKind.PointF))
			{
				EditorColumn[] el = new EditorColumn[2];

				el[0] = CreateColumnData("X", typeof(float), dv.chartHolder.X);
				el[1] = CreateColumnData("Y", typeof(float), dv.chartHolder.Y);
		
				dataEditor.editorColumnData = el;
			}
			else
			{
				dataEditor.editorColumnData = CreateColumnData(dimensionString, dv);
			}
		}

		static internal void SaveCoordArrayData(object context, Chart2dDataEditor dataEditor)
		{
			EditorColumn[] columns = (EditorColumn[])dataEditor.editorColumnData;

			ChartCoordArray dv = (ChartCoordArray)context;
			// Mirrors LoadCoordArrayData: two columns go back to the holder's X and Y, and
			// otherwise column 0 goes into this array.
			if(dv.kind.Equals(ChartCoordData.CoordKind.PointF))
			{
				dv.chartHolder.X.CopyDataIn(columns[0].Data);
				dv.chartHolder.Y.CopyDataIn(columns[1].Data);
			}
			else
			{
				dv.CopyDataIn(columns[0].Data);
			}
		}

		static internal void LoadCoordSeriesData(object context, Chart2dDataEditor dataEditor)
		{
			ChartCoordHolder chs = (ChartCoordHolder)context;
			EditorColumn[] el = new EditorColumn[2];

			el[0] = CreateColumnData("X", chs.X);
			el[1] = CreateColumnData("Y", chs.Y);
		
			dataEditor.Text = Localizer.GetString("Coordinate data for ") + chs.Label;			
			dataEditor.editorColumnData = el;
		}

		/// <summary>
		/// Column 0 is X and column 1 is Y, as LoadCoordSeriesData built them.
		/// </summary>
		static internal void SaveCoordSeriesData(object context, Chart2dDataEditor dataEditor)
		{
			EditorColumn[] columns = (EditorColumn[])dataEditor.editorColumnData;
			ChartCoordHolder chs = (ChartCoordHolder)context;
			chs.X.CopyDataIn(columns[0].Data);
			chs.Y.CopyDataIn(columns[1].Data);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && context.Instance != null && provider != null)
			{
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (edSvc != null && value != null)
				{
					// The test admits any ChartCoordHolder, but loading and saving cast to
					// ChartCoordHolder.
					if (value is ChartCoordArray || value is ChartCoordHolder)
					{
						Chart2dDataEditor dataEditor = new Chart2dDataEditor();
					
						if (value is ChartCoordArray)
						{
							LoadCoordArrayData(value, dataEditor);
							
						}
						else if (value is ChartCoordHolder)
						{
							LoadCoordSeriesData(value, dataEditor);
						}

						if (edSvc.ShowDialog(dataEditor) == DialogResult.OK)
						{
							if (value is ChartCoordArray)
							{
								SaveCoordArrayData(value, dataEditor);			
								ChartCoordArray dv = (ChartCoordArray)value; 
								// A holder with no chart group has no chart, so no wizard is
								// flagged.
								C1Chart c1Chart = ((dv.chartHolder.ChartGroup != null) ? (dv.chartHolder.ChartGroup.Chart) : null);
								if (c1Chart != null && c1Chart.wizard != null)
								{
									c1Chart.wizard.PendingChanges = true;
								}
							}
							else if (value is ChartCoordHolder)
							{
								SaveCoordSeriesData(value, dataEditor);
								ChartCoordHolder chs = (ChartCoordHolder)value; 
								C1Chart c1Chart = ((chs.ChartGroup != null) ? (chs.ChartGroup.Chart) : null);
								if (c1Chart != null && c1Chart.wizard != null)
								{
									c1Chart.wizard.PendingChanges = true;
								}
							}
							// Called only on OK, after the save.
							context.OnComponentChanged();
						}
					}
					else
					{
						// Other value types supply their own form through a non-public
						// CreateEditorForm and apply the result with EditorModify.
						MethodInfo mi = value.GetType().GetMethod(
							"CreateEditorForm", BindingFlags.Instance|BindingFlags.NonPublic);
						if (mi != null)
						{
							Form f = (Form) mi.Invoke(value, null);
							if (f != null && edSvc.ShowDialog(f)== DialogResult.OK)
							{
								mi = value.GetType().GetMethod(
									"EditorModify", BindingFlags.Instance|BindingFlags.NonPublic);
								if (mi != null)
								{
									mi.Invoke(value, new object[] {f});
								}
								context.OnComponentChanged();
							}
						}
					}
				}
			}

			// Changes are made in place, so the original object is returned.
			return value;
		}

	}

}
