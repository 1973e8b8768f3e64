/*
 * Edits a chart series' data, or one of its data arrays, in the Chart2dDataEditor grid from a
 * property grid. EditValue creates the dialog and fills it with EditorColumns through
 * LoadArrayData or LoadSeriesData. It shows the dialog modally and, on OK, writes the columns back
 * through the matching Save method, flags the chart wizard's pending changes and notifies the
 * designer. Each Load/Save pair must agree on column order, because Save reads the columns by
 * position. Values of other types are edited through their own non-public CreateEditorForm and
 * EditorModify methods, found by reflection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;

namespace C1.Win.C1Chart.DataEditor
{
	public class Chart2dDataTypeEditor : UITypeEditor
	{
		IWindowsFormsEditorService edSvc;

		public Chart2dDataTypeEditor()
		{
		}

		/// <summary>
		/// Modal applies only when a component instance is being edited; otherwise the base style
		/// is used.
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
		/// Copies the array out converted to dataType, and the column starts empty when CopyDataOut
		/// returns null. The hole value and the IsHole predicate come from the same array, so hole
		/// checks follow that array's rules.
		/// </summary>
		static internal EditorColumn CreateColumnData(string name, System.Type dataType, ChartDataArray chartData)
		{
			EditorColumn.HolePredicate del = null;
			del = new EditorColumn.HolePredicate(chartData.IsHole);

			EditorColumn column = new EditorColumn(name, dataType, chartData.Hole, del);
			object values = chartData.CopyDataOut(dataType);
			if (values == null)
			{
				values = Array.CreateInstance(dataType,0);
			}
			column.Data = (Array)values;
			return column;
		}

		/// <summary>
		/// Keeps the array's own element type, which EditorColumn reads from the copied array.
		/// </summary>
		static internal EditorColumn CreateColumnData(string name, ChartDataArray chartData)
		{
			EditorColumn.HolePredicate del = null;
			del = new EditorColumn.HolePredicate(chartData.IsHole);

			object values = chartData.CopyDataOut();
			if (values == null)
			{
				values = Array.CreateInstance(chartData.DataType,0);
			}
			return new EditorColumn(name, values, chartData.Hole, del);
		}

		static internal void LoadArrayData(object context, Chart2dDataEditor dataEditor)
		{
			ChartDataArray dimensionData = (ChartDataArray)context;
			

			string dimensionString = dimensionData.ElementName;
			dataEditor.Text = dimensionString + Localizer.GetString(" data for series: ") + dimensionData.Series.Label;

			// A point-data element edits both X and Y of its owning series as float columns, not
			// just the element itself.
			if(dimensionData.ArrayIndex.Equals(SeriesData._arrayIndexEnum.PointData))
			{
				EditorColumn[] el = new EditorColumn[2];

				el[0] = CreateColumnData("X", typeof(float), dimensionData.Series.X);
				el[1] = CreateColumnData("Y", typeof(float), dimensionData.Series.Y);
		
				dataEditor.editorColumnData = el;
			}
			else
			{
				dataEditor.editorColumnData = CreateColumnData(dimensionString, dimensionData);
			}
		}

		/// <summary>
		/// Mirrors LoadArrayData: point data writes columns 0 and 1 back to the series' X and Y,
		/// and any other element takes column 0.
		/// </summary>
		static internal void SaveArrayData(object context, Chart2dDataEditor dataEditor)
		{
			EditorColumn[] columns = (EditorColumn[])dataEditor.editorColumnData;

			ChartDataArray dimensionData = (ChartDataArray)context;
			if(dimensionData.ArrayIndex.Equals(SeriesData._arrayIndexEnum.PointData))
			{
				dimensionData.Series.X.CopyDataIn(columns[0].Data);
				dimensionData.Series.Y.CopyDataIn(columns[1].Data);
			}
			else
			{
				dimensionData.CopyDataIn(columns[0].Data);
			}
		}

		static internal void LoadSeriesData(object context, Chart2dDataEditor dataEditor)
		{
			ChartDataSeries cs = (ChartDataSeries)context;
			Chart2DTypeEnum type = cs.OwnerGroup.ChartType;
			
			EditorColumn[] el = null;
			dataEditor.Text = type.ToString()+ Localizer.GetString(" data for series: ") + cs.Label;

			switch(type)
			{
				case Chart2DTypeEnum.XYPlot:
				case Chart2DTypeEnum.Pie:
				case Chart2DTypeEnum.Bar:
				case Chart2DTypeEnum.Area:
				case Chart2DTypeEnum.Step:
				case Chart2DTypeEnum.Histogram:
					el = new EditorColumn[2];
					el[0] = CreateColumnData("X", cs.X);
					el[1] = CreateColumnData("Y", cs.Y);
					break;
				case Chart2DTypeEnum.Radar:
					el = new EditorColumn[2];
					el[0] = CreateColumnData("X(" + Localizer.GetString("Item") + ")", cs.X);
					el[1] = CreateColumnData("Y(" + Localizer.GetString("Radius") + ")", cs.Y);
					break;
				case Chart2DTypeEnum.Polar:
					el = new EditorColumn[2];
					el[0] = CreateColumnData("X(" + Localizer.GetString("Angle") + ")", cs.X);
					el[1] = CreateColumnData("Y(" + Localizer.GetString("Radius") + ")", cs.Y);
					break;
				case Chart2DTypeEnum.Bubble:
					el = new EditorColumn[3];
					el[0] = CreateColumnData("X", cs.X);
					el[1] = CreateColumnData("Y", cs.Y);
					el[2] = CreateColumnData("Y1", cs.Y1);
					break;
				case Chart2DTypeEnum.HiLo:
					el = new EditorColumn[3];
					el[0] = CreateColumnData("X", cs.X);
					el[1] = CreateColumnData("Y(" + Localizer.GetString("High") + ")", cs.Y);
					el[2] = CreateColumnData("Y1(" + Localizer.GetString("Low") + ")", cs.Y1);
					break;
				// Gantt has no X column, so Y is at index 0 and Y1 at index 1; SaveSeriesData
				// special-cases Gantt to match.
				case Chart2DTypeEnum.Gantt:
					el = new EditorColumn[2];
					el[0] = CreateColumnData("Y(" + Localizer.GetString("Start") + ")", cs.Y);
					el[1] = CreateColumnData("Y1(" + Localizer.GetString("Finish") + ")", cs.Y1);
					break;
				case Chart2DTypeEnum.HiLoOpenClose:
				case Chart2DTypeEnum.Candle:
					el = new EditorColumn[5];
					el[0] = CreateColumnData("X", cs.X);
					el[1] = CreateColumnData("Y(" + Localizer.GetString("High") + ")", cs.Y);
					el[2] = CreateColumnData("Y1(" + Localizer.GetString("Low") + ")", cs.Y1);
					el[3] = CreateColumnData("Y2(" + Localizer.GetString("Open") + ")", cs.Y2);
					el[4] = CreateColumnData("Y3(" + Localizer.GetString("Close") + ")", cs.Y3);
					break;
			}
			dataEditor.editorColumnData = el;
		}

		static internal void SaveSeriesData(object context, Chart2dDataEditor dataEditor)
		{
			EditorColumn[] columns = (EditorColumn[])dataEditor.editorColumnData;
			ChartDataSeries cs = (ChartDataSeries)context;
			int len = columns.Length;
			// Other types start with X and Y, and the column count decides which of Y1, Y2 and Y3
			// follow. Bubble and HiLo have 3 columns and write Y1; HiLoOpenClose and Candle have 5
			// and write all three.
			if(cs.OwnerGroup.ChartType == Chart2DTypeEnum.Gantt)
			{
				cs.Y.CopyDataIn(columns[0].Data);
				cs.Y1.CopyDataIn(columns[1].Data);
			}
			else
			{
				cs.X.CopyDataIn(columns[0].Data);
				cs.Y.CopyDataIn(columns[1].Data);
				if(len >= 3)
				{
					cs.Y1.CopyDataIn(columns[2].Data);
				}
				if(len >= 4)
				{
					cs.Y2.CopyDataIn(columns[3].Data);
				}
				if(len >= 5)
				{
					cs.Y3.CopyDataIn(columns[4].Data);
				}
			}
		}

		/// <summary>
		/// Edits change value's data in place, so the same object is returned, and nothing is
		/// written unless the dialog returns OK.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && context.Instance != null && provider != null)
			{
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (edSvc != null && value != null)
				{
					if (value is ChartDataArray || value is ChartDataSeries)
					{
						Chart2dDataEditor dataEditor = new Chart2dDataEditor();
					
						if (value is ChartDataArray)
						{
							LoadArrayData(value, dataEditor);
							
						}
						else if (value is ChartDataSeries)
						{
							LoadSeriesData(value, dataEditor);
						}

						if (edSvc.ShowDialog(dataEditor) == DialogResult.OK)
						{
							if (value is ChartDataArray)
							{
								SaveArrayData(value, dataEditor);							
								C1Chart c1Chart = ((ChartDataArray)value).Series.OwnerGroup.Chart;
								if (c1Chart != null && c1Chart.wizard != null)
								{
									c1Chart.wizard.PendingChanges = true;
								}
							}
							else if (value is ChartDataSeries)
							{
								SaveSeriesData(value, dataEditor);
								C1Chart c1Chart = ((ChartDataSeries)value).OwnerGroup.Chart;
								if (c1Chart != null && c1Chart.wizard != null)
								{
									c1Chart.wizard.PendingChanges = true;
								}
							}
							// Called only after a save, so the designer records the change.
							context.OnComponentChanged();
						}
					}
					else
					{
						// Other value types supply their own form through a non-public
						// parameterless CreateEditorForm, and EditorModify receives that form
						// after OK.
						const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
						MethodInfo mi = value.GetType().GetMethod("CreateEditorForm",flags);
						if (mi != null)
						{
							Form f = (Form) mi.Invoke(value, null);
							if (f != null && edSvc.ShowDialog(f)== DialogResult.OK)
							{
								mi = value.GetType().GetMethod("EditorModify",flags);
								if (mi != null)
								{
									mi.Invoke(value, new object[] {f});
								}
								context.OnComponentChanged();
							}
						}
					}
					// For data arrays on runtime 1.1 or later, the grid entry is refreshed whether
					// or not the dialog returned OK.
					if (value is ChartDataArray && Environment.Version >= new Version(1, 1))
					{
						RefreshExpandedPropertyDescriptor(context);
					}
				}
			}
			return value;
		}

		// refreshes the surface (the property grid) so that we can see a change in the
		// description (in the bold font as if it has been changed)
		void RefreshExpandedPropertyDescriptor(object a_obj_Instance)
		{
			// Works only through reflection on the passed object's Expanded property and Refresh
			// method. Nothing happens when there is no Expanded property, and any exception is
			// ignored.
			try
			{
				Type t_Type = a_obj_Instance.GetType();

                
				PropertyInfo t_Property = t_Type.GetProperty("Expanded");
				if (t_Property != null)
				{
					bool b_Expanded = (bool)t_Property.GetValue(a_obj_Instance, null);

					MethodInfo mi = t_Type.GetMethod("Refresh");
					if (mi != null)
					{
						mi.Invoke(a_obj_Instance, null);
					}

					// An expanded entry is collapsed, refreshed and expanded again, so it ends in
					// its original state.
					if (b_Expanded)
					{
						t_Property.SetValue(a_obj_Instance, false, null);
						if (mi != null)
						{
							mi.Invoke(a_obj_Instance, null);
						}
						t_Property.SetValue(a_obj_Instance, true, null);
					}
				}
			}
			catch
			{}
		}
	}
}
